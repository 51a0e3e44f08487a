using UnityEngine;

/// <summary>
/// Flies down the screen swaying left and right about the x it had when enabled.
/// </summary>
public class WaveMovementScript : MonoBehaviour {
	private const float SPEED = 120f;
	private const float MAGNITUDE = 80f;
	private const float FREQUENCY = 2f;

	private float startX;
	private float elapsed;

	void OnEnable () {
		startX = transform.position.x;
		elapsed = 0;
	}

	void Update () {
		elapsed += Time.deltaTime;
		Vector3 pos = transform.position;
		transform.position = new Vector3(startX + MAGNITUDE * Mathf.Sin(elapsed * FREQUENCY), pos.y - SPEED * Time.deltaTime, pos.z);
	}
}
