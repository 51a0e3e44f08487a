using UnityEngine;

/// <summary>
/// Moves the object through the children of source in turn, time seconds a leg, starting at child
/// i once delay seconds have passed. Only x and y follow the path; z keeps the object's depth.
/// </summary>
public class RandomMovement : MonoBehaviour {
	public GameObject source;
	public float delay = 0;
	public float time = 1;
	public int i = 0;
	public bool loop = false;
	// true puts the object on point i first; false flies it there from where it is.
	public bool startFromFirstPoint = false;
	// false keeps the path's shape but moves it so that its first point is where the object starts.
	public bool useSourceAsPath = true;
	public bool rotateWithPath = false;
	public float rotationOffset = 0;
	// Greatest turn speed in degrees per second; 0 faces the new way at once.
	public float rotationTolerance = 0;

	private bool moving;
	private float elapsed;
	private float angle;
	private Vector3 from;
	private Vector3 shift;

	void Update () {
		elapsed += Time.deltaTime;
		if(!moving){
			if(elapsed < delay)
				return;
			moving = true;
			elapsed -= delay;
			angle = transform.eulerAngles.z;
			if(!useSourceAsPath)
				shift = transform.position - source.transform.GetChild(0).position;
			if(startFromFirstPoint){
				transform.position = getPoint(i);
				if(!advance()){
					Destroy(this);
					return;
				}
			}
			from = transform.position;
		}
		Vector3 to = getPoint(i);
		if(rotateWithPath)
			turnTowards(to - from);
		transform.position = Vector3.Lerp(from, to, elapsed / time);
		if(elapsed >= time){
			// Point i reached.
			SendMessage("OnTriggerBoss");
			elapsed -= time;
			from = to;
			if(!advance())
				Destroy(this);
		}
	}

	/// <summary>
	/// Spawners add a new movement each time a pooled enemy comes back, so this one ends with the
	/// object's current life.
	/// </summary>
	void OnDisable () {
		Destroy(this);
	}

	protected virtual int nextPoint () {
		return i + 1;
	}

	private bool advance () {
		i = nextPoint();
		if(i < source.transform.childCount)
			return true;
		i = 0;
		return loop;
	}

	private Vector3 getPoint (int index) {
		Vector3 point = source.transform.GetChild(index).position + shift;
		point.z = transform.position.z;
		return point;
	}

	private void turnTowards (Vector3 way) {
		float target = Mathf.Atan2(way.y, way.x) * Mathf.Rad2Deg + rotationOffset;
		angle = rotationTolerance > 0 ? Mathf.MoveTowardsAngle(angle, target, rotationTolerance * Time.deltaTime) : target;
		transform.rotation = Quaternion.Euler(0, 0, angle);
	}
}
