/*
 * Rotates the gun fins closed after a delay and relays a combine message. JoinParts sends
 * CombinePhase1 to both gun objects and wakes the rigidbody, while Retreat disables the collider.
 */
using UnityEngine;
using System.Collections;

public class Boss5GunsContoller : MonoBehaviour {

	//visuals
	public GameObject leftGun;
	public GameObject leftGunFin;
	public GameObject rightGun;
	public GameObject rightGunFin;

	void CombinePhase1()
	{
		StartCoroutine(closeFins());

	}

	IEnumerator closeFins()
	{
		// The fins wait 1.2 seconds, then take 3 seconds to turn to -100 and +100 degrees on z.
		yield return new WaitForSeconds(1.2f);
		iTween.RotateTo( leftGunFin, new Vector3(0,0,-100), 3);
		iTween.RotateTo( rightGunFin, new Vector3(0,0,100), 3);
	}

	void CombinePhase2()
	{
		
	}
	void JoinParts()
	{
		leftGun.SendMessage("CombinePhase1");
		rightGun.SendMessage("CombinePhase1");
		rigidbody.WakeUp();
	}

	void Retreat()
	{
		collider.enabled = false;
	}




}
