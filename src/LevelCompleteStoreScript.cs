/*
 * Offers, after a level, one secondary weapon the player can afford but does not own. On Start,
 * weaponToShow picks the weapon, the offer hides itself if nothing suitable remains, and
 * loadWeaponDetails fills the view. Buying deducts the listed cost and selects the weapon, while
 * the store button returns to the main menu with the store opened.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LevelCompleteStoreScript : MonoBehaviour {
	
	private const int TOTAL_WEAPONS = 9;
	
	public GameObject WeaponView;
	/// <summary>
	/// Row n-1 describes the weapon with enum value n: column 0 is the description and column 1 is
	/// the cost as a string, parsed with Convert.ToInt32.
	/// </summary>
	private string[,] WeaponsDetail = new string[9,2]{
		{"An ideal sidekick for battling enemies","650"},
		{"Track and shoot enemies not in line" +System.Environment.NewLine+ "of sight","1600"},
		{"Reinforced set of rockets to give" + System.Environment.NewLine +"enemies a tough battle","4000"},
		{"A laser beam tracking enemies all " + System.Environment.NewLine + "around","10000"},
		{"High power focused laser beam to" + System.Environment.NewLine +"pierce through enemy armours","25000"},
		{"Blow away all enemies visible. Damages" + System.Environment.NewLine +"boss slighty","75"},
		{"Protect yourself with some extra life","50"},
		{"Wingmen","40000"},
		{"TwinLaser","50000"}
	};
	
	/// <summary>
	/// Enum value of the offered weapon. It starts at 1, whose cost of 650 is the bar that later
	/// candidates must beat.
	/// </summary>
	private int weaponIndex = 1;
	
	public GameObject BGWait;
	
	// Use this for initialization
	void Start () {
		weaponToShow();
		// If nothing better was found and the first weapon is owned or even its cost is out of reach,
		// the offer hides itself.
		if(weaponIndex == 1 && (PreferenceManager.GetCash() < Convert.ToInt32(WeaponsDetail[0,1]) || PreferenceManager.GetWeaponBought(Constant.SecondaryWeapon.RocketI.ToString()) > 0) )
		{
			this.gameObject.SetActive(false);
		}
		
		loadWeaponDetails();
		
	}
	
	void loadWeaponDetails(){
		WeaponView.transform.FindChild("CashText").gameObject.SetActive(true);
		WeaponView.transform.FindChild("CashIcon").gameObject.SetActive(true);
		// The enum name serves as both the sprite name and the title text, so sprite names must
		// match it.
		WeaponView.transform.FindChild("WeaponImg").GetComponent<tk2dSprite>().spriteId = WeaponView.transform.FindChild("WeaponImg").GetComponent<tk2dSprite>().GetSpriteIdByName(((Constant.SecondaryWeapon)weaponIndex).ToString());
		WeaponView.transform.FindChild("WeaponText").GetComponent<TextMesh>().text = ((Constant.SecondaryWeapon)weaponIndex).ToString();
		
		WeaponView.transform.FindChild("WeaponDetails").GetComponent<TextMesh>().text = WeaponsDetail[weaponIndex - 1,0];
		WeaponView.transform.FindChild("CashText").GetComponent<TextMesh>().text = WeaponsDetail[weaponIndex-1,1];
		
	}
	
	public void onStorePressed(){
		transform.position = new Vector3(0,0,0);
		BGWait.SetActive(true);
		transform.parent.GetComponent<LevelCompleteScript>().relifeUnit();
		Constant.resumeGame();
		Constant.ShowStoreOnMain = true;
		// Called by name after 2 seconds, so the string must match loadLevel.
		Invoke ("loadLevel", 2.0f);
	}
	
	void loadLevel(){
		Application.LoadLevel("UIMain");
	}
	
	public void onBuyPressed(){
		BuyWeapon(weaponIndex);
		gameObject.SetActive(false);
	}
	
	public void onClosePressed(){
		gameObject.SetActive(false);
	}
	
	
	private void BuyWeapon(int weaponId)
	{
		Dictionary<string, string> articleParams = new Dictionary<string, string>();
		articleParams.Add (FlurryManager.Weapon, ((Constant.SecondaryWeapon)weaponId).ToString());
		
		Constant.getFlurryManager().logEvent(
			FlurryManager.LevelCompleteWeaponBought, articleParams);
		
		// Removes the cost by adding its negative; the weapon is then marked bought with count 1
		// and selected.
		PreferenceManager.addCash(-Convert.ToInt32(WeaponsDetail[weaponId-1,1]));
		PreferenceManager.SetWeaponBought(((Constant.SecondaryWeapon)weaponIndex).ToString(), 1);
		PreferenceManager.SetSelectedWeapon(weaponIndex);	
	}
	
	void weaponToShow(){
		
		int CurrentCash = PreferenceManager.GetCash();
		print("current cash : " + CurrentCash);
		
		for(int i = 1;i <= TOTAL_WEAPONS;i++)
		{
			// Lightning, Shield and TripleFire are never offered.
			if(i != (int)Constant.SecondaryWeapon.Lightning)
			{
				if(i != (int)Constant.SecondaryWeapon.Shield)
				{
					if(i !=  (int)Constant.SecondaryWeapon.TripleFire)
					{
						bool locked = PreferenceManager.GetWeaponBought(((Constant.SecondaryWeapon)i).ToString()) == 0;
						if(locked)
						{
							int currWeaponCost = Convert.ToInt32(WeaponsDetail[i-1,1]);
							print("weapon cost : " + currWeaponCost);
							// Strict > keeps a running maximum. With 5000 cash and eligible
							// unowned rows costing 1600, 4000 and 10000, the 1600 row replaces
							// 650, then 4000 replaces it, and 10000 is out of reach.
							if(CurrentCash >= currWeaponCost && currWeaponCost > Convert.ToInt32(WeaponsDetail[weaponIndex-1,1]))
							{
								weaponIndex = i;
							}
						}
					}
				}
			}
		}
	}
	
}
