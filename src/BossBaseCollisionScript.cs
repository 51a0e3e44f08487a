using UnityEngine;

public class BossBaseCollisionScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Trigger contacts are ignored; nothing happens on stay.
	/// </summary>
	public void OnTriggerStay(Collider colObject) {
	}
}
