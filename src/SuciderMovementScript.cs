using UnityEngine;

/// <summary>
/// Dives at the player: flies speed units a frame, turning toward the player by at most tolerance
/// degrees a second until it is below the player, then keeps its way.
/// </summary>
public class SuciderMovementScript : MonoBehaviour {
	public float speed = 6;
	public float tolerance = 35;

	private GameObject target;
	private float angle = -90;

	void Start () {
		target = GameObject.FindGameObjectWithTag(Constant.TAG_PLAYER);
	}

	void Update () {
		if(target != null && target.transform.position.y < transform.position.y){
			float toTarget = Constant.getAngle(target.transform.position, transform.position) * Mathf.Rad2Deg;
			angle = Mathf.MoveTowardsAngle(angle, toTarget, tolerance * Time.deltaTime);
		}
		float radians = angle * Mathf.Deg2Rad;
		transform.position += new Vector3(speed * Mathf.Cos(radians), speed * Mathf.Sin(radians), 0) * Time.timeScale;
		// Speed is per frame, held by the time scale so that a paused game stops it. The sprite
		// faces down, the way it comes in.
		transform.rotation = Quaternion.Euler(0, 0, angle + 90);
	}

	void OnDisable () {
		Destroy(this);
	}
}
