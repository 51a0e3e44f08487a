using UnityEngine;

public class CanonRotationSync : MonoBehaviour {
	private Cannon canon;
	public float offset;
	public float offset2;
	public float speed = -30;
	
	// Use this for initialization
	void Start () {
		canon = GetComponent<Cannon>();
		
	}
	
	// Update is called once per frame
	void Update () {
		// Fire angle is the running offset plus the fixed offset2; offset then advances by speed
		// degrees per second, so the cannon keeps sweeping.
		canon.angleOfFire = offset + offset2;
		offset += speed * Time.deltaTime;
		
	}
}
