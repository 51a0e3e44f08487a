/*
 * Scatters the children into looping RandomMovement around the object named Source and records
 * each child's start position. After five seconds, Combine stops them and tweens each child back
 * over combineTime. Only the children collide while scattered; once combined, only the parent
 * collides, and it later starts its own RandomMovement.
 */
using UnityEngine;
using System.Collections;

public class CombinerScript : MonoBehaviour {
	public float combineTime = 1;
	private ArrayList positions;
	// Use this for initialization
	void Start () {
		positions = new ArrayList();
		collider.enabled = false;
		
		for(int i = 0;i < transform.GetChildCount();i++){
			GameObject temp = transform.GetChild(i).gameObject;
			positions.Add(temp.transform.position);
			temp.collider.enabled = true;
			RandomMovement random = temp.AddComponent<RandomMovement>();
			random.delay = 0;
			random.time = 1;
			random.source = GameObject.Find("Source");
			random.i = i;
			random.loop = true;
		}
		StartCoroutine(test());//test time delay
	}
	
	IEnumerator test(){
		yield return new WaitForSeconds(5);
		Combine();
	}
	
	public void Combine(){
		for(int i = 0;i < transform.GetChildCount();i++){
			GameObject obj = transform.GetChild(i).gameObject;
			iTween.Stop(obj);
			destroyAllMovementScripts(obj);
			// positions is indexed by child order, so children must not be added, removed or
			// reordered between Start and Combine.
			iTween.MoveTo(obj,(Vector3)positions[i],combineTime);
			obj.collider.enabled = false;
		}
		//start random movement on boss after combinetime
		collider.enabled = true;
		StartCoroutine(StartMoving());
	}
	
	IEnumerator StartMoving(){
		yield return new WaitForSeconds(combineTime);
		RandomMovement ran = gameObject.AddComponent<RandomMovement>();
		ran.delay = 0;
		ran.time = 1;
		ran.source = GameObject.Find("Source");
		ran.i = 0;
		ran.loop = true;
	}	
	
	private void destroyAllMovementScripts(GameObject obj){
		Destroy(obj.GetComponent<RandomMovement>());
		Destroy(obj.GetComponent<TeleportScript>());
	}
}
