/*
 * Grants a once-per-day login reward on a seven-day streak and shows it on a panel. GetDailyGift
 * compares today with the stored last login date, advances or resets the streak day count in
 * PreferenceManager, credits coins, cash or a secondary weapon, then records today and calls
 * showGift. showGift fills the load panel's text and, through getGiftSpriteID, its icon, but only
 * when todayGift holds a reward. showDailyGiftOnExit shows the exit panel instead.
 */
using UnityEngine;

public class DailyGiftManager : MonoBehaviour {
	
	
	/// <summary>
	/// Amount granted by the last reward; showGift displays it, with a "$" prefix for cash.
	/// </summary>
	public int giftCount = 0;
	public GameObject DailyGiftExitPanel, DailyGiftLoadPanel;
	/// <summary>
	/// Stays NONE unless a reward case ran, which keeps showGift from opening the panel.
	/// </summary>
	public Constant.DAILY_GIFT todayGift = Constant.DAILY_GIFT.NONE;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void GetDailyGift(){
		
		System.DateTime lastLoginDate = PreferenceManager.getLastLoginDate();
		
		Constant.isGiftReceived = true;
		
		System.DateTime minDateTime = System.DateTime.MinValue;
		
		// MinValue means no login was stored yet, so a first launch only records the date and
		// grants nothing.
		if(lastLoginDate != minDateTime)
		{
			// Counts calendar days, not elapsed time: 23:59 yesterday to 00:01 today counts as 1
			// day, and a same-day repeat gives 0 and changes nothing.
			int daysSinceLastLogin = (System.DateTime.Now.Date - lastLoginDate.Date).Days;
			if(daysSinceLastLogin == 1){
				PreferenceManager.setDayCount();
				// Day counts outside 1 to 7 match no case, so no gift is set.
				switch( PreferenceManager.getDayCount() )
				{
				case 1:
					// Random.Range with ints excludes the max, so this gives 80 to 99.
					giftCount = UnityEngine.Random.Range(80,100);
					todayGift = Constant.DAILY_GIFT.COIN;
					PreferenceManager.addCoins(giftCount);
					break;
				case 2:
					giftCount = UnityEngine.Random.Range(100,120);
					todayGift = Constant.DAILY_GIFT.COIN;
					PreferenceManager.addCoins(giftCount);
					break;
				case 3:
					giftCount = UnityEngine.Random.Range(8,12);
					todayGift = Constant.DAILY_GIFT.CASH;
					PreferenceManager.addCash(giftCount);
					break;
				case 4:
					giftCount = UnityEngine.Random.Range(140,160);
					todayGift = Constant.DAILY_GIFT.COIN;
					PreferenceManager.addCoins(giftCount);
					break;
				case 5:
					giftCount = UnityEngine.Random.Range(14,17);
					todayGift = Constant.DAILY_GIFT.CASH;
					PreferenceManager.addCash(giftCount);
					break;
				case 6:
					giftCount = UnityEngine.Random.Range(200,220);
					todayGift = Constant.DAILY_GIFT.COIN;
					PreferenceManager.addCoins(giftCount);
					break;
				case 7:
					giftCount = 1;
					// Yields 1 or 2, an even split between bomb and shield.
					if(UnityEngine.Random.Range(1,3) == 1){
						todayGift = Constant.DAILY_GIFT.BOMB;
						PreferenceManager.SetWeaponBought(Constant.SecondaryWeapon.Bomb.ToString(), giftCount);
					}
					else
					{
						todayGift = Constant.DAILY_GIFT.SHEILD;
						PreferenceManager.SetWeaponBought(Constant.SecondaryWeapon.Shield.ToString(), giftCount);
					}
					break;
				}
			}else if(daysSinceLastLogin > 1){
				// A missed day restarts the streak and grants no reward.
				PreferenceManager.resetDayCount();
			}
			
		}
		
		// Runs on every path, so a second call today sees 0 days and grants nothing again.
		PreferenceManager.setLastLoginDate();
		showGift();
	}
	
	private void showGift(){
		
		if(todayGift != Constant.DAILY_GIFT.NONE)
		{
			DailyGiftExitPanel.SetActive(false);
			DailyGiftLoadPanel.SetActive(true);
			
			DailyGiftLoadPanel.transform.FindChild("DayText").GetComponent<TextMesh>().text = "On Day "+ PreferenceManager.getDayCount();
			
			DailyGiftLoadPanel.transform.FindChild("GiftCount").GetComponent<TextMesh>().text =  giftCount + "";
			
			if(todayGift == Constant.DAILY_GIFT.CASH)
			{
				// Replaces the plain number set just above, so cash shows as "$9", for example.
				DailyGiftLoadPanel.transform.FindChild("GiftCount").GetComponent<TextMesh>().text =  "$" + giftCount;
			}
			
			getGiftSpriteID();
			
			gameObject.SetActive(true);
		}
		
		
	}
	
	public void showDailyGiftOnExit(){
		
		DailyGiftExitPanel.SetActive(true);
		DailyGiftLoadPanel.SetActive(false);
		gameObject.SetActive(true);
	}
	
	
	public void getGiftSpriteID(){
		
		GameObject GiftImage = DailyGiftLoadPanel.transform.FindChild("GiftSprite").gameObject;
		switch(todayGift){
		
		
			
		case Constant.DAILY_GIFT.BOMB:
				GiftImage.GetComponent<tk2dSprite>().spriteId = GiftImage.GetComponent<tk2dSprite>().GetSpriteIdByName("Bomb");
				// Bomb and shield sprites are scaled to 0.3, while cash and coin icons keep scale
				// 1.
				GiftImage.transform.localScale = new Vector3(0.3f, 0.3f, 1);
			break;
			
		case Constant.DAILY_GIFT.CASH:
				GiftImage.GetComponent<tk2dSprite>().spriteId = GiftImage.GetComponent<tk2dSprite>().GetSpriteIdByName("cash-icon");
				GiftImage.transform.localScale = new Vector3(1, 1, 1);
			break;
			
		case Constant.DAILY_GIFT.COIN:
				GiftImage.GetComponent<tk2dSprite>().spriteId = GiftImage.GetComponent<tk2dSprite>().GetSpriteIdByName("icon-coins");
				GiftImage.transform.localScale = new Vector3(1, 1, 1);
			break;
			
		case Constant.DAILY_GIFT.SHEILD:
				GiftImage.GetComponent<tk2dSprite>().spriteId = GiftImage.GetComponent<tk2dSprite>().GetSpriteIdByName("Shield");
				GiftImage.transform.localScale = new Vector3(0.3f, 0.3f, 1);
			break;
			
			
		}
	}
	
	public void OnCloseButtonPressed(){
		gameObject.SetActive(false);
	}

}
