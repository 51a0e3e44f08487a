/*
 * Player-side collision handler: every trigger entry lowers a health counter by one, and touching
 * a pickup plays a sound, gives its upgrade to the player and hides the pickup.
 */
using UnityEngine;

public class Apache : MonoBehaviour {
	
	public PlayerEntity playerUnit;
	int health = 100;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter( Collider colObject )
	{
		health--;
		
		PickUpScript targetPickUp = colObject.GetComponent<PickUpScript>();
		
		if(targetPickUp != null)
		{
			
			Constant.getSoundManager().playSound( Constant.Sounds.PLAYERPICKUPSOUND );
			playerUnit.pickUpUpgrade(targetPickUp.mPickUp);
			
			// The pickup is deactivated, not destroyed, so it stays in the scene.
			colObject.gameObject.SetActive(false);
		}
		
		if( health == 0)
		{
		}
	}
}
