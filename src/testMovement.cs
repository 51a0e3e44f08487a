using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the object down 2.7 units per frame, not per second, and jumps it up 600 once it falls
/// below y 30, so it scrolls in a loop.
/// </summary>
public class testMovement : MonoBehaviour {


	private float Y_SPEED = 2.7f;
	// Use this for initialization
	void Start () {
		StartCoroutine(startMovement());
	}
	IEnumerator startMovement()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			gameObject.transform.Translate(new Vector3(0f,-Y_SPEED,0f));
		}
	}
	// Update is called once per frame
	void Update () {
		if(this.transform.position.y < 30f)
		{
			gameObject.transform.Translate(new Vector3(0f,600f,0f));
		}
	}
}
