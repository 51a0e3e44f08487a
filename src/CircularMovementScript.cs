using UnityEngine;

/// <summary>
/// Circles round a centre that sinks down the screen from where the object was when enabled.
/// </summary>
public class CircularMovementScript : MonoBehaviour {
	private const float SPEED = 100f;
	private const float RADIUS = 60f;
	// Radians a second.
	private const float TURN_SPEED = 3f;

	private Vector3 centre;
	private float elapsed;

	void OnEnable () {
		centre = transform.position - new Vector3(RADIUS, 0, 0);
		elapsed = 0;
	}

	void Update () {
		elapsed += Time.deltaTime;
		centre.y -= SPEED * Time.deltaTime;
		transform.position = centre + new Vector3(RADIUS * Mathf.Cos(elapsed * TURN_SPEED), RADIUS * Mathf.Sin(elapsed * TURN_SPEED), 0);
	}
}
