/*
 * Holds back enemy spawning while a chunk falls through: after a random 50 to 100 second delay it
 * sets forcePause on the EnemySpawner's handler, starts moving four seconds later, and clears the
 * pause once it has fallen out of play.
 */
using UnityEngine;

public class AsteroidChunkScript : MonoBehaviour {
	
	public float CHUNK_SPEED = 200.0f;
	private const float MIN_SPAWNTIME = 50.0f;
	private const float MAX_SPAWNTIME = 100.0f;
	
	private EnemyContaierHandler enemyContainer;
	
	private bool hasStarted;
	
	private float asteroidStartTime;
	
	// Use this for initialization
	void Start () {
		
		enemyContainer = GameObject.Find ("EnemySpawner").GetComponent<EnemyContaierHandler>();
		
		asteroidStartTime = Random.Range(MIN_SPAWNTIME,MAX_SPAWNTIME);
		
		Invoke("initAsteroids", asteroidStartTime);
	
	}
	
	void initAsteroids(){
		
		enemyContainer.forcePause = true;
		
		Invoke("startAsteroidsFlow",4);
	
	}
	
	void startAsteroidsFlow(){
		hasStarted = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(hasStarted){
			
			// Scaled by deltaTime, CHUNK_SPEED is in units per second whatever the frame rate.
			this.gameObject.transform.Translate(new Vector3(0,-CHUNK_SPEED * Time.deltaTime,0));
			
			if(this.gameObject.transform.position.y < -1825){
				
				this.gameObject.SetActive(false);
				
				enemyContainer.forcePause = false;
			
			}
			
		}
	
	
	}
}
