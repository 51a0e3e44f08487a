using UnityEngine;
using DTO;

public class PickUpScript : MonoBehaviour {
	
	public Pickup mPickUp;
	/// <summary>
	/// Negative speed moves pickups down the screen. It is scaled by deltaTime, so -200 is 200
	/// units per second.
	/// </summary>
	public float speed = -200;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
	{ 
	 	transform.Translate(0, speed * Time.deltaTime, 0);
	}
}
