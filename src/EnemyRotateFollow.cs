/*
 * Turns this object each frame to face the object tagged Player, limits the turn to tolerance
 * degrees per second and adds offset to the angle. For the first three physics steps the tolerance
 * is 5000, so the object snaps almost straight to the target before the normal limit applies.
 */
using UnityEngine;
using System.Collections;

public class EnemyRotateFollow : MonoBehaviour
{
    private GameObject target;

    public float offset = -90;
    public float tolerance = 360;

    private float lastAngle = 0;

    // Use this for initialization
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player");
        if (target != null)
            lastAngle = Mathf.Rad2Deg * Constant.getAngle(target.transform.position, this.transform.position);

        StartCoroutine("startSetState");
    }

    IEnumerator startSetState()
    {
        float origonal = tolerance;
        tolerance = 5000;

        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();

        tolerance = origonal;
    }

    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
            float angle = Constant.getAngle(target.transform.position, this.transform.position);
            // For example, tolerance 360 at 0.02 seconds per frame allows 7.2 degrees of turn this
            // frame.
            float newAngle = Mathf.MoveTowardsAngle(lastAngle, Mathf.Rad2Deg * angle, tolerance * Time.deltaTime);
			
			this.transform.localRotation = Quaternion.Euler(0, 0, newAngle + offset);
            lastAngle = newAngle;
        }
    }
}
