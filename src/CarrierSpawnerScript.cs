/*
 * Spawns a pooled air enemy every SPAWNUNIT_TIME seconds while this object sits below y 900, puts
 * it under a new empty parent at z -15, and plays the left or right flight animation chosen
 * through setsSawnFromRight at ANIM_SPEED.
 */
using UnityEngine;

public class CarrierSpawnerScript : MonoBehaviour {
	public float SPAWNUNIT_TIME = 6;
	public float ANIM_SPEED = 1;
	private float timer = 0;
	public EnemyScript airEnemyPrefabs;
	private bool spawnFromRight = false;
	
	private string animNamefromLeftSpawn = "CarrierAnim";
	private string animNamefromRightSpawn = "CarrierAnimRight";
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The timer resets even when the height check blocks the spawn, so the next try comes a
		// full interval later.
		if(timer >= SPAWNUNIT_TIME){
			timer = 0;
			if(gameObject.transform.position.y < 900f){
				spawnEnemy();
			}
		}
		
		timer+= Time.deltaTime;
	}
	
	private void spawnEnemy(){
		GameObject newEnemy = ((EnemyScript)ObjectPool.Spawn(airEnemyPrefabs, transform.position)).gameObject;
		newEnemy.transform.GetComponent<EnemyScript>().deathAnimation.Sprite.spriteId = 11;
		
		GameObject carrierChild = new GameObject();
		
		Vector3 pos = new Vector3(transform.position.x,transform.position.y,-15f);
		// Because the animation drives the enemy's local transform, parenting it to a fresh object
		// at the spawn point makes the flight path start from here and not from the world origin.
		newEnemy.transform.parent = carrierChild.transform;
		
		carrierChild.transform.position = pos;
		
		
		if(spawnFromRight){
			newEnemy.animation.Play(animNamefromRightSpawn);
			newEnemy.animation[animNamefromRightSpawn].speed = ANIM_SPEED;
		}
		else{
			newEnemy.animation.Play(animNamefromLeftSpawn);
			newEnemy.animation[animNamefromLeftSpawn].speed = ANIM_SPEED;
		}
		
	}
	public void setsSawnFromRight(bool pSpawnFromRight){
		this.spawnFromRight = pSpawnFromRight;
	}
}
