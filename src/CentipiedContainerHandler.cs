/*
 * Makes one centipede segment follow its parent transform, or the Player-tagged object when none
 * is set, by moving along its local x axis and turning toward the parent at a capped rate. More
 * than distance*1.1 away from a parent that is not the player, it moves 1.5 times faster and turns
 * three times faster. Beyond distance it moves at normal speed. Within distance it stops, unless
 * the parent is the player, which it keeps chasing. The segment destroys itself once its
 * grandchild enemy object is gone.
 */
using UnityEngine;
using System.Collections;

public class CentipiedContainerHandler : MonoBehaviour {
	public Transform parent;
	public float offset = -90;
	private float lastAngle;
	public float tolerance=360;
	public float distance = 100;
	public float speed = 50;
	private GameObject enemyChild;
	// Use this for initialization
	void Start () {
		// Needs a child that has its own child, or Start throws.
		enemyChild = transform.GetChild(0).GetChild(0).gameObject;
		float angle = -90;
		transform.localRotation = Quaternion.Euler(0, 0, angle + offset);
		lastAngle = angle;
		StartCoroutine(setup());
	}
	
	
	/// <summary>
	/// For the first five physics steps the turn rate is 360 degrees per second, and the inspector
	/// tolerance is restored after that.
	/// </summary>
	IEnumerator setup(){
		float orig = tolerance;
		tolerance = 360;
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		tolerance = orig;
	}
	
	// Update is called once per frame
	void Update () {
		if(parent!=null){
			if(Vector3.Distance(parent.position,transform.position) > distance * 1.1f && !parent.tag.Equals("Player")){
				transform.Translate(speed*Time.deltaTime*1.5f,0,0);
				float angle = Constant.getAngle((Vector2)parent.position,(Vector2)transform.position);
				float realAngle = Mathf.MoveTowardsAngle(lastAngle,Mathf.Rad2Deg*angle,tolerance*Time.deltaTime*3);
				transform.localRotation = Quaternion.Euler(0, 0, realAngle+ offset);
				lastAngle = realAngle;
			}
			else if(Vector3.Distance(parent.position,transform.position) > distance){
				transform.Translate(speed*Time.deltaTime,0,0);
				float angle = Constant.getAngle((Vector2)parent.position,(Vector2)transform.position);
				float realAngle = Mathf.MoveTowardsAngle(lastAngle,Mathf.Rad2Deg*angle,tolerance*Time.deltaTime);
				transform.localRotation = Quaternion.Euler(0, 0, realAngle+ offset);
				lastAngle = realAngle;
			}
			else if(parent.tag.Equals("Player")){
				transform.Translate(speed*Time.deltaTime,0,0);
				float angle = Constant.getAngle((Vector2)parent.position,(Vector2)transform.position);
				float realAngle = Mathf.MoveTowardsAngle(lastAngle,Mathf.Rad2Deg*angle,tolerance*Time.deltaTime);
				transform.localRotation = Quaternion.Euler(0, 0, realAngle+ offset);
				lastAngle = realAngle;
			}
		}
		else
			parent = GameObject.FindGameObjectWithTag("Player").transform;
		
		if(enemyChild==null){
			Destroy(gameObject);
		}
		
	}
}
