/*
 * Turns the gun each frame. In FOLLOW mode it eases toward a tagged target found once in Start;
 * otherwise it points along the Cannon's angleOfFire. Offset is added in both cases.
 */
using UnityEngine;

public class GunRotationScript : MonoBehaviour {
	public Cannon canon;
	public float offset=-90f;
	public float tolerance=360f;
	private GameObject target;
	private float lastAngle;
	// Use this for initialization
	void Start () {
		canon = GetComponent<Cannon>();
		if(canon.mBulletPattern == Constant.Bullet_Pattern.FOLLOW)
		{
			if(canon.isFiredByPlayer)
			{
				target = GameObject.FindGameObjectWithTag("enemy");
			}
			else
			{
				target =  GameObject.FindGameObjectWithTag("Player");
			}
			
		}
		if(target != null)
			lastAngle = Mathf.Rad2Deg * Constant.getAngle(target.transform.position,transform.position);
	}
	
	// Update is called once per frame
	void Update () {
		if(canon.mBulletPattern == Constant.Bullet_Pattern.FOLLOW)
		{
			if(target != null)
			{
				float angle =Constant.getAngle(target.transform.position,transform.position);
				// getAngle's result is treated as radians. Tolerance caps the turn in degrees per
				// second, so the default 360 allows about 6 degrees per frame at 60 fps.
				float angle1 = Mathf.MoveTowardsAngle(lastAngle, Mathf.Rad2Deg * angle, tolerance*Time.deltaTime);
				transform.localRotation = Quaternion.Euler(0,0,angle1+offset);
				lastAngle=angle1;
			}
		}
		else
		{
			transform.localRotation = Quaternion.Euler(0,0, canon.angleOfFire + offset);
		}	
	}
}
