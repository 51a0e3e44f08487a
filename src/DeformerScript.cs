/*
 * Splits a grouped object into its children five seconds after Start. Each child gets its collider
 * enabled, is moved up to this object's parent, is given a looping RandomMovement along source
 * child i+1, and has its Cannon set to SPIRAL. Then the group is destroyed.
 */
using UnityEngine;
using System.Collections;

public class DeformerScript : MonoBehaviour {

	public GameObject source;

	void Start () {
		gameObject.GetComponent<RandomMovement>().source = source.transform.FindChild("MainSource").gameObject;
		StartCoroutine(test());
	}

	IEnumerator test () {
		yield return new WaitForSeconds(5f);
		Deform();
	}

	public void Deform () {
		int childCount = transform.childCount;
		// Each move to a new parent takes the child out of this transform, so index 0 is always
		// the next one to process. The count is read before the loop for that reason.
		for (int i = 0; i < childCount; i++) {
			GameObject child = transform.GetChild(0).gameObject;
			child.collider.enabled = true;
			child.transform.parent = gameObject.transform.parent;

			RandomMovement movement = child.AddComponent<RandomMovement>();
			movement.delay = 0f;
			movement.time = 1f;
			GameObject pathSource = source.transform.GetChild(i + 1).gameObject;
			movement.source = pathSource;
			movement.i = i;
			movement.loop = true;
			movement.startFromFirstPoint = false;

			child.transform.GetChild(1).GetComponent<Cannon>().mBulletPattern = Constant.Bullet_Pattern.SPIRAL;
		}
		// Runs after every child has been moved out, so they outlive the group.
		Destroy(gameObject);
	}
}
