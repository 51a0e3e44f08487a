/*
 * Rotates a cannon sprite about z to face where it fires. In the FOLLOW pattern it finds one
 * target by tag at Start, an enemy when fired by the player and the player otherwise. It then
 * turns toward that target at up to tolerance degrees per second. Other patterns copy the cannon's
 * angleOfFire directly, and offset is added to every angle.
 */
using UnityEngine;
using System.Collections;

public class GunRotationScriptPrefabCannon : MonoBehaviour {


	public CannonForPrefabBullet canon;
	/// <summary>
	/// Last applied angle in degrees, seeded at Start so the first turn begins already facing the
	/// target.
	/// </summary>
	float lastAngle;
	public float offset=-90;

	GameObject target;
	public float tolerance = 360.0f;

	void Start() {
		canon = GetComponent<CannonForPrefabBullet>();
        if (canon.mBulletPattern == Constant.Bullet_Pattern.FOLLOW)
        {
            if (canon.isFiredByPlayer)
                target = GameObject.FindGameObjectWithTag("enemy");
            else
                target = GameObject.FindGameObjectWithTag("Player");
        }
		if (target != null)
			lastAngle = Mathf.Rad2Deg * Constant.getAngle(target.transform.position,transform.position);
		StartCoroutine(setup ());



	}

	/// <summary>
	/// For the first three physics steps the turn rate is raised to 5000 degrees per second so the
	/// gun snaps onto its target, then the inspector value returns.
	/// </summary>
	IEnumerator setup() {
		float orig = tolerance;
		tolerance = 5000;
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		tolerance = orig;
	}

	void Update () {
        if (canon.mBulletPattern == Constant.Bullet_Pattern.FOLLOW)
        {
            if (target != null)
            {
                float angle = Constant.getAngle(target.transform.position,transform.position);
                // MoveTowardsAngle takes the shorter way round; with tolerance 360 and a 1/60
                // second frame the gun turns at most 6 degrees.
                float finalAngle = Mathf.MoveTowardsAngle(lastAngle, Mathf.Rad2Deg * angle, tolerance * Time.deltaTime);
                transform.localRotation = Quaternion.Euler(0, 0, finalAngle + offset);
                lastAngle = finalAngle;
            }
            
        }
        else
        {
            transform.localRotation = Quaternion.Euler(0, 0, canon.angleOfFire + offset);
        }
	}
}
