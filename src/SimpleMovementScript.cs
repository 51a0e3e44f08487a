using UnityEngine;

/// <summary>
/// Flies straight down the screen.
/// </summary>
public class SimpleMovementScript : MonoBehaviour {
	private const float SPEED = 150f;

	void Update () {
		transform.Translate(0, -SPEED * Time.deltaTime, 0);
	}
}
