using UnityEngine;
using System.Collections;

/// <summary>
/// Jumps the object to each child of source in turn, staying delay seconds at each.
/// </summary>
public class TeleportScript : MonoBehaviour {
	public float delay = 1;
	public bool loop = false;
	public GameObject source;

	void Start () {
		StartCoroutine(teleport());
	}

	IEnumerator teleport () {
		do {
			foreach(Transform point in source.transform){
				transform.position = new Vector3(point.position.x, point.position.y, transform.position.z);
				yield return new WaitForSeconds(delay);
			}
		} while(loop);
		Destroy(this);
	}

	// Pooled enemies get a new TeleportScript each spawn.
	void OnDisable () {
		Destroy(this);
	}
}
