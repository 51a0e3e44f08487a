/*
 * Scrolls a group of cloud sprites downward and recycles it. Start records the group's starting
 * position and each child's local position, rerolls the children, and waits startDelay before
 * moving. Each frame Update moves the group by speed. Once the group drops below Y_EXIT, it snaps
 * back, rerolls every child and pauses for iterationDelay.
 */
using UnityEngine;
using System.Collections;

public class CloudHandler : MonoBehaviour {

	const float Y_EXIT = -1700f;
	public int postionOffsetMagnitude;
	public float startDelay;
	public float iterationDelay;
	bool isMoving;
	public float speed = -100f;
	/// <summary>
	/// Compared against Random.Range(0,100), an integer from 0 to 99, so 100 always shows a child
	/// and 0 always hides it; 30 shows roughly three in ten.
	/// </summary>
	public float cloudVisibiltyChance = 100f;
	public int rotationMagnitude = 360;
	Vector3 startingPostion;
	/// <summary>
	/// Baseline layout indexed by child order; resetClouds rebuilds each child from it so random
	/// offsets never pile up across cycles.
	/// </summary>
	Vector3[] childPostions;

	// Use this for initialization
	void Start () {
		startingPostion = transform.position;
		childPostions = new Vector3[transform.childCount];
		for(int i = 0; i < transform.childCount; i++) {
			childPostions[i] = transform.GetChild(i).localPosition;
		}
		resetClouds();
		StartCoroutine(stopWaitMove(startDelay));
	}


	/// <summary>
	/// isMoving is cleared before the wait so the group holds still for the whole delay, both at
	/// start and after every exit.
	/// </summary>
	IEnumerator stopWaitMove(float sec) {
		isMoving = false;
		yield return new WaitForSeconds(sec);
		isMoving = true;
	}

	// Update is called once per frame
	void Update () {

		if(isMoving) {
			transform.Translate (0,speed * Time.deltaTime , 0);
		}

		//if cloud have exited, reinisiate and set visibleility, position offsets
		if(transform.position.y < Y_EXIT) {
			resetClouds();
			StartCoroutine(stopWaitMove(iterationDelay));
		}
	}

	void resetClouds() {
		transform.position = startingPostion;
		for(int i = 0; i < transform.childCount; i++) {
			var child = transform.GetChild(i);
			if(Random.Range(0,100) < cloudVisibiltyChance) {
				child.gameObject.SetActive(true);
				child.localPosition = childPostions[i];
				child.localRotation = Quaternion.Euler(0,0,Random.Range(-rotationMagnitude,rotationMagnitude));
				// Translate works in the child's own space by default, so this x offset follows
				// the random tilt just applied.
				child.Translate(Random.Range(-postionOffsetMagnitude,postionOffsetMagnitude), 0 , 0);
			}else {
				child.gameObject.SetActive(false);
			}
		}


	}


}
