using UnityEngine;

public class BossEnemySpawnerScript : MonoBehaviour 
{
	private float timer = 0;
	
	private float SPAWNUNIT_TIME = 1.0f;	// 1 second

	/// <summary>
	/// Spawning pauses while this is false; Update keeps the timer frozen.
	/// </summary>
	private bool isSpawning = true;	// using this to not spawn enemy on boss start and end. (boss round nav, boss destroy)
	public EnemyScript airEnemyPrefabs;

    public bool isRight;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (isSpawning) {
			// Timer resets to 0 before the frame's delta is added, so the interval is slightly
			// over SPAWNUNIT_TIME.
			if(timer >= SPAWNUNIT_TIME){
				timer = 0;
				spawnEnemy ();
			}
			timer += Time.deltaTime;
		}
	}
	
	private void spawnEnemy(){
		GameObject obj = ObjectPool.Spawn(airEnemyPrefabs, transform.position).gameObject;
        // A new parent is created per spawn, placed at z -15, with its x scale mirrored when
        // isRight is false.
        GameObject objectParent = new GameObject();
        Vector3 parentPos = new Vector3(transform.position.x, transform.position.y, -15);
        obj.transform.parent = objectParent.transform;
        objectParent.transform.position = parentPos;
        string animName = "BossEnemySpawnRightAnim";
        objectParent.transform.localScale = new Vector3((!isRight) ? -1 : 1, 1, 1);
        // The child's y is flipped too when isRight is false, so one right-side animation serves
        // both sides.
        obj.transform.localScale = new Vector3(1, (!isRight) ? -1 : 1, 1);
		obj.animation.Play(animName);
		// slow down spawn animation speed.
		obj.animation[animName].speed = 0.75f;
	}

	public bool IsSpawning {
		get {
			return isSpawning;
		}
		set {
			isSpawning = value;
		}
	}
}
