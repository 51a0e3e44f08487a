/*
 * Makes a pool for a train enemy prefab on Start and, on request, spawns a pooled train as a child
 * placed at the spawner's own position and rotation.
 */
using UnityEngine;

public class TrainSpawnerScript : MonoBehaviour {

    [SerializeField]
    EnemyScript TrainPrefab;

	// Use this for initialization
	void Start () {
        ObjectPool.CreatePool(TrainPrefab);
    }
	public void spawnTrain()
    {
        // Spawned far away, then reparented and moved to local zero below. Start must have created
        // the pool before this is called.
        GameObject train = ObjectPool.Spawn(TrainPrefab,new Vector3(1000f,1000f,0f)).gameObject;
        train.collider.enabled = true;
        train.renderer.enabled = true;
        // The animated child sprite is hidden while the main collider and renderer are turned on.
        train.transform.FindChild("AnimatedSprite").gameObject.SetActive(false);
        train.transform.parent = this.gameObject.transform;
        train.transform.localPosition = new Vector3(0f, 0f, 0f);
        train.transform.localEulerAngles = new Vector3(0f,0f,0f);
        print("spawning!!!!!!!!");
    }

	// Update is called once per frame
	void Update () {
	
	}
}
