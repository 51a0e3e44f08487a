/*
 * Keeps centipede segments as inactive children and turns them all on after startDelay seconds,
 * then destroys itself once no children remain; when shouldPauseSpawner is set, the EnemySpawner
 * handler stays force-paused for that whole time.
 */
using UnityEngine;
using System.Collections;

public class CentipedeEnemyController : MonoBehaviour {
	private EnemyContaierHandler spawner;
	public float startDelay = 4;
	public bool shouldPauseSpawner = true;
	// Use this for initialization
	void Start () {
		if(shouldPauseSpawner){
			spawner = GameObject.Find("EnemySpawner").GetComponent<EnemyContaierHandler>();
			spawner.forcePause = true;
		}
		StartCoroutine(startAfterDelay());
		
	}
	
	IEnumerator startAfterDelay(){
		yield return new WaitForSeconds(startDelay);
		for(int i = 0;i < transform.childCount;i++){
			transform.GetChild(i).gameObject.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update () {
		if(transform.childCount == 0){
			if(shouldPauseSpawner)
				spawner.forcePause = false;
			Destroy(gameObject);
		}
	}
}
