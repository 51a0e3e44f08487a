/*
 * Flies this object from parentPosition to its own placed position over one second. It adds a fade
 * at 0.6 seconds, enables its Cannon at 2.6 seconds and destroys the object at 2.9 seconds.
 */
using UnityEngine;
using System.Collections;

public class Ep9DeathSpawnedItemContoller : MonoBehaviour {
	
	private Vector3 ownPostion;
	public Vector3 parentPosition;
	
	// Use this for initialization
	void Start () {
		ownPostion = this.transform.position;
		// parentPosition must be set before Start runs.
		this.transform.position = parentPosition;
		iTween.MoveTo(this.gameObject, iTween.Hash("position",ownPostion,"time",1f, "easeType",iTween.EaseType.easeInOutSine ));
		StartCoroutine(coroutine());
	}
	
	IEnumerator coroutine(){
		
		yield return new WaitForSeconds(.6f);
		this.gameObject.AddComponent<FadeInAndOutAnimation>().intensity = 4;
		yield return new WaitForSeconds(2);
		this.GetComponent<Cannon>().enabled = true;
		yield return new WaitForSeconds(.3f);
		Destroy(this.gameObject);
	}
}
