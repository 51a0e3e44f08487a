/*
 * Moves this object along the TopToDown path under SourceContainer for seven seconds. When its
 * animation signals the end, it releases each listed item at this object's position.
 */
using UnityEngine;

public class Ep9DeathSpawnerContoller : MonoBehaviour {
	
	public Transform[] objsToActivate;

	// Use this for initialization
	void Start () {
		RandomMovement movementScript = this.gameObject.AddComponent<RandomMovement>();
			
			GameObject parent = GameObject.Find("SourceContainer");
			
			movementScript.source = parent.transform.FindChild(Constant.EnemyMovePattern.TopToDown.ToString()).gameObject;
			movementScript.delay = 0;
			movementScript.time = 7;
			movementScript.startFromFirstPoint = true;
	}
	
	public void AnimationEnded(){
		foreach(Transform tObject in objsToActivate){
			// Detached so the items no longer follow this object's transform.
			tObject.parent = null;
			tObject.GetComponent<Ep9DeathSpawnedItemContoller>().parentPosition = this.transform.position;
			tObject.gameObject.SetActive(true);
			tObject.GetComponent<Ep9DeathSpawnedItemContoller>().enabled = true;
		}
	}
}
