/*
 * Counts down from 10 seconds once per frame while running. Nothing stops the count at zero, so
 * time goes negative until stopTimer is called.
 */
using UnityEngine;

public class CustomTimerScript : MonoBehaviour {

	public bool isRunning;
	public float time;
	private float MAX_TIME = 10f;

	void Start () {
	}

	public void startTimer () {
		time = MAX_TIME;
		isRunning = true;
		// Also sets Unity's global time scale back to 1, because deltaTime would stay at zero
		// while it is 0.
		Time.timeScale = 1f;
	}

	public void stopTimer () {
		isRunning = false;
	}

	void Update () {
		if (isRunning) {
			time -= Time.deltaTime;
			print("Time : " + time);
		}
	}
}
