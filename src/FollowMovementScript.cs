using UnityEngine;

/// <summary>
/// Flies down the screen while drifting sideways toward the player.
/// </summary>
public class FollowMovementScript : MonoBehaviour {
	private const float SPEED = 120f;
	private const float SIDE_SPEED = 80f;

	private GameObject target;

	void OnEnable () {
		target = GameObject.FindGameObjectWithTag(Constant.TAG_PLAYER);
	}

	void Update () {
		Vector3 pos = transform.position;
		if(target != null)
			pos.x += Mathf.Clamp(target.transform.position.x - pos.x, -SIDE_SPEED * Time.deltaTime, SIDE_SPEED * Time.deltaTime);
		pos.y -= SPEED * Time.deltaTime;
		transform.position = pos;
	}
}
