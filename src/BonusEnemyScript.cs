using UnityEngine;

/// <summary>
/// A bonus enemy frees its spawner's wave when it ends, and drops a pickup when shot down.
/// </summary>
public class BonusEnemyScript : MonoBehaviour {
	public EnemyContaierHandler spawner;

	public void AnimationEnded () {
		// A wave of bonus enemies alone waits on pauseSpawning; the tutorial's bonus has no spawner.
		if(spawner != null)
			spawner.pauseSpawning = false;
		// EnemyScript also ends an enemy that has left the bottom of the screen (below -50).
		if(transform.position.y >= -50)
			GameObject.Find("PickUpManager").GetComponent<PickUpManager>().showPickUp();
	}
}
