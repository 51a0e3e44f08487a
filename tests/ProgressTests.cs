/*
 * These tests drive the game's own menu, store, in-app and level-complete screens, built by the
 * host's private Scenes builders, and check the PreferenceManager values and texts that result.
 * The numbers assume a start of 500 cash and 500 coins, as the assertions show. Menu builds the
 * persistent objects and the main menu and runs one frame, which also asks for the daily gift.
 * Gift sets a login streak first, InApp opens the purchase screen, and Complete shows a won
 * level's screen for a given episode, level and score. Engine.Reset stands for a restart with the
 * saved prefs kept.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Progress, the store, the daily gift, in-app purchases and level rewards, through the game's own screens.
public class ProgressTests : GameTest
{
	// The host's scene builders, as the game's scene files would make them.
	static object Host(string builder)
	{
		// Calls a private static, parameterless builder of Scenes by name and returns what it
		// returns.
		return typeof(Scenes).GetMethod(builder, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
	}

	static UIMainMenu Menu()
	{
		// Persistent is built before UIMain, and one frame runs their start, where the menu asks
		// for the daily gift.
		Engine.Build(() => { Scenes.Persistent(); Host("UIMain"); });
		Engine.Frame();
		Assert.Empty(Engine.Exceptions);
		return Make.Find("UIMain").GetComponent<UIMainMenu>();
	}

	// The menu asks for the gift at start; the last login was daysAgo days ago with a streak of dayCount.
	static DailyGiftManager Gift(int dayCount, int daysAgo)
	{
		PlayerPrefs.SetString("DayCount", dayCount.ToString());
		// The timestamp is written with the current culture's DateTime.ToString, the same form the
		// game reads back.
		PlayerPrefs.SetString("LOGIN_TIMESTAMP", DateTime.Now.AddDays(-daysAgo).ToString());
		// Clears the received flag so the menu's start hands out the gift again.
		Constant.isGiftReceived = false;
		return Menu().mDailyGiftManager;
	}

	static InAppScreenHandler InApp(UIMainMenu menu)
	{
		menu.showInAppScreen();
		Engine.Frame();
		Assert.Empty(Engine.Exceptions);
		return menu.InAppView.GetComponent<InAppScreenHandler>();
	}

	static LevelCompleteScript Complete(int episode, int level, int stars, int score, int bossScore)
	{
		// A tagged Flurry object is made first, and episode and level are set before setValues,
		// which reads them.
		Make.Obj("Flurry", null, 0, 0, typeof(FlurryManager)).Tagged("Flurry");
		GameObject screen = (GameObject)UnityEngine.Object.Instantiate((GameObject)Host("LevelCompleteFail"));
		Constant.CURRENT_EP = episode;
		Constant.CURRENT_LVL = level;
		screen.GetComponent<LevelCompleteScript>().setValues(true, stars, score, bossScore, 90);
		return screen.GetComponent<LevelCompleteScript>();
	}

	static string Text(GameObject root, string path)
	{
		return root.transform.Find(path).GetComponent<TextMesh>().text;
	}

	[Fact]
	public void ProgressLastsBetweenStarts()
	{
		// Worked numbers: cash is 500 - 200 = 300 and coins 500 + 250 = 750 after the restart, and
		// 23 Attack levels reach the top attack value.
		PreferenceManager.SaveLevelComplete(2, 3, 2);
		PreferenceManager.SaveEpisodeUnlocked(3);
		PreferenceManager.addCash(-200);
		PreferenceManager.addCoins(250);
		PreferenceManager.SetWeaponBought("Laser", 1);
		PreferenceManager.SetUpgradeBought("Attack", 23);
		Engine.Reset();
		Assert.Equal(2, PreferenceManager.GetLevelCompleteStatus(2, 3));
		Assert.True(PreferenceManager.getEpisodeUnlockedStatus(3));
		Assert.False(PreferenceManager.getEpisodeUnlockedStatus(4));
		Assert.Equal(300, PreferenceManager.GetCash());
		Assert.Equal(750, PreferenceManager.GetCoins());
		Assert.Equal(1, PreferenceManager.GetWeaponBought("Laser"));
		Assert.Equal(PreferenceManager.MAX_Primary_Bullet_Attack, PreferenceManager.getUpgradedAttack(), 3);
	}

	// SharedPrefHandler keeps its self and target copies both in PlayerPrefs, so the migration copies each old value onto itself.
	[Fact]
	public void MigrationKeepsOldProgress()
	{
		// Prefs in the old key forms, with no coins key, so coins must come out as INITIAL_COINS.
		PlayerPrefs.SetInt("EP2", 1);
		PlayerPrefs.SetInt("EP1_LVL3", 2);
		PlayerPrefs.SetInt("WRocketII", 1);
		PlayerPrefs.SetInt("UFireSpeed", 23);
		PlayerPrefs.SetInt("CASH", 900);
		PlayerPrefs.SetInt("Tutorial", 1);
		// A snapshot before the move; the Except check shows no old key or value is lost.
		List<KeyValuePair<string, string>> before = Engine.Prefs().ToList();
		PreferenceManager.MovePlayerPrefsToUnityPrefs();
		Assert.Empty(before.Except(Engine.Prefs()));
		// Level keys never saved come out as "0", down to the last level of episode 5.
		Assert.Equal("0", PlayerPrefs.GetString("EP5_LVL10", null));
		Assert.True(PreferenceManager.getEpisodeUnlockedStatus(2));
		Assert.Equal(2, PreferenceManager.GetLevelCompleteStatus(1, 3));
		Assert.Equal(1, PreferenceManager.GetWeaponBought(Constant.SecondaryWeapon.RocketII.ToString()));
		Assert.Equal(PreferenceManager.MAX_RATE_OF_FIRE, PreferenceManager.getUpgradedRateOfFire(), 4);
		Assert.Equal(900, PreferenceManager.GetCash());
		Assert.Equal(PreferenceManager.INITIAL_COINS, PreferenceManager.GetCoins());
		Assert.True(PreferenceManager.getHasTutorialPlayed());
	}

	// With the target copy being this one, the merge adds bombs, shields, cash and coins and keeps the rest.
	[Fact]
	public void ConflictResolutionAddsConsumablesAndMoneyKeepsTheRest()
	{
		// Before the merge: cash 700, coins 400, 2 bombs, 1 shield. Merging with itself doubles
		// them to 1400, 800, 4 and 2, while RocketI, Health and the level stars stay as they are.
		PreferenceManager.addCash(200);
		PreferenceManager.addCoins(-100);
		PreferenceManager.SetWeaponBought("Bomb", 2);
		PreferenceManager.SetWeaponBought("Shield", 1);
		PreferenceManager.SetWeaponBought("RocketI", 1);
		PreferenceManager.SetUpgradeBought("Health", 5);
		PreferenceManager.SaveLevelComplete(1, 2, 3);
		PreferenceManager.CopyPrefsFromTargetToSelfWithConflictResolution();
		Assert.Equal(1400, PreferenceManager.GetCash());
		Assert.Equal(800, PreferenceManager.GetCoins());
		Assert.Equal(4, PreferenceManager.GetWeaponBought("Bomb"));
		Assert.Equal(2, PreferenceManager.GetWeaponBought("Shield"));
		Assert.Equal(1, PreferenceManager.GetWeaponBought("RocketI"));
		Assert.Equal(5, PreferenceManager.GetUpgradeBought("Health"));
		Assert.Equal(3, PreferenceManager.GetLevelCompleteStatus(1, 2));
	}

	// A date saved under one language reads the same under another.
	[Fact]
	public void LoginDateOutlivesALanguageChange()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		try
		{
			// Thai culture uses the Buddhist calendar, so its year differs from the Gregorian one;
			// the date must still read as today under en-US.
			CultureInfo.CurrentCulture = new CultureInfo("th-TH");
			PreferenceManager.setLastLoginDate();
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			Assert.Equal(DateTime.Today, PreferenceManager.getLastLoginDate().Date);
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void GiftOnConsecutiveDayContinuesStreak()
	{
		// A streak of 2 with a login yesterday becomes day 3 and adds between 8 and 11 cash, shown
		// with a "$" in the panel.
		DailyGiftManager gift = Gift(2, 1);
		Assert.Equal(3, PreferenceManager.getDayCount());
		Assert.InRange(PreferenceManager.GetCash(), 508, 511);
		Assert.True(gift.gameObject.activeSelf);
		Assert.Equal("On Day 3", Text(gift.DailyGiftLoadPanel, "DayText"));
		Assert.Equal("$" + (PreferenceManager.GetCash() - 500), Text(gift.DailyGiftLoadPanel, "GiftCount"));
		Assert.Equal(DateTime.Today, PreferenceManager.getLastLoginDate().Date);
	}

	[Fact]
	public void GiftAfterGapRestartsStreak()
	{
		// After a three-day gap the streak is 0, no coins are given and the panel stays hidden; a
		// login set to yesterday then gives day 1 and 80 to 99 coins.
		DailyGiftManager gift = Gift(4, 3);
		Assert.Equal(0, PreferenceManager.getDayCount());
		Assert.Equal(500, PreferenceManager.GetCoins());
		Assert.False(gift.gameObject.activeSelf);
		PlayerPrefs.SetString("LOGIN_TIMESTAMP", DateTime.Now.AddDays(-1).ToString());
		gift.GetDailyGift();
		Assert.Equal(1, PreferenceManager.getDayCount());
		Assert.InRange(PreferenceManager.GetCoins(), 580, 599);
	}

	[Fact]
	public void StoreBuysThenSelectsWeapon()
	{
		// With 1000 cash, the first press buys RocketI for 650, leaving 350. The second press
		// selects it without charging.
		PreferenceManager.addCash(500);
		StoreMain store = Menu().storeView;
		store.buyWeaponPressed();
		Assert.Equal(350, PreferenceManager.GetCash());
		Assert.Equal("350", store.cashText.text);
		Assert.Equal(1, PreferenceManager.GetWeaponBought("RocketI"));
		Assert.Equal("Select", Text(store.WeaponView, "BuyButton/BuyText"));
		// Set to None so the assertions show that the select press set Rocket1.
		Constant.secondaryWeaponType = Constant.Player_Secondary_Weapon_Type.None;
		store.buyWeaponPressed();
		Assert.Equal(350, PreferenceManager.GetCash());
		Assert.Equal(1, PreferenceManager.GetSelectedWeapon());
		Assert.Equal(Constant.Player_Secondary_Weapon_Type.Rocket1, Constant.secondaryWeaponType);
		Assert.True(store.WeaponView.transform.Find("BtnSelected").gameObject.activeSelf);
	}

	[Fact]
	public void InAppScreenExchangesCashForCoins()
	{
		UIMainMenu menu = Menu();
		InAppScreenHandler inApp = InApp(menu);
		// Offer 6 trades 100 cash for 1000 coins, from 500 and 500 to 400 and 1500, and both the
		// in-app and store labels show the new totals.
		inApp.SendMessage("Offer6Selected");
		Assert.Equal(400, PreferenceManager.GetCash());
		Assert.Equal(1500, PreferenceManager.GetCoins());
		Assert.Equal("400", inApp.currentCurrency.text);
		Assert.Equal("1500", menu.storeView.coinsText.text);
		Assert.Equal("400", menu.storeView.cashText.text);
	}

	[Fact]
	public void UnpaidPurchaseGivesNoCash()
	{
		InAppScreenHandler inApp = InApp(Menu());
		// Without a recorded purchase, offer 1 adds nothing and throws nothing.
		inApp.SendMessage("Offer1Selected");
		Assert.Equal(500, PreferenceManager.GetCash());
		Assert.Equal("500", inApp.currentCurrency.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void BulletDataParses()
	{
		// The bundled bullet JSON must give ids 0 to 4, with bullet 1 as the "jet" sprite,
		// circular, speed 10, damage 10.
		Dictionary<int, DTO.BulletMetaInfo> bullets = Constant.parseJsonToBulletsData(Constant.bullets);
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, bullets.Keys.OrderBy(k => k));
		Assert.Equal("jet", bullets[1].spriteName);
		Assert.Equal(Constant.Bullet_Pattern.CIRCULAR, bullets[1].pattern);
		Assert.Equal(10, bullets[1].Speed);
		Assert.Equal(10, bullets[1].demage);
	}

	[Fact]
	public void LastLevelRewardsAndUnlocksNextEpisode()
	{
		// Completing the last level of episode 1 with 3 stars adds 154 coins (500 to 654) and 26
		// cash (500 to 526), gives 3 Health upgrades, unlocks episode 2 and moves CURRENT_EP to 2.
		LevelCompleteScript complete = Complete(1, 10, 3, 1000, 250);
		Assert.Equal(654, PreferenceManager.GetCoins());
		Assert.Equal(526, PreferenceManager.GetCash());
		Assert.Equal("154", Text(complete.WinTextPanel, "TotalValue"));
		Assert.Equal("26", Text(complete.WinTextPanel, "CashWonValue"));
		Assert.Equal(3, PreferenceManager.GetLevelCompleteStatus(1, 10));
		Assert.True(PreferenceManager.getEpisodeCompleted(1));
		Assert.True(PreferenceManager.getEpisodeUnlockedStatus(2));
		Assert.Equal(3, PreferenceManager.GetUpgradeBought("Health"));
		Assert.Equal(2, Constant.CURRENT_EP);
	}

	// The rules these rest on.

	[Fact]
	public void UpgradePastTopLevelIsDroppedWhole()
	{
		// 22 + 3 would pass the top level, so the second purchase is dropped whole and health
		// stays at the level-22 value of 320.
		PreferenceManager.SetUpgradeBought("Health", 22);
		PreferenceManager.SetUpgradeBought("Health", 3);
		Assert.Equal(22, PreferenceManager.GetUpgradeBought("Health"));
		Assert.Equal(320, PreferenceManager.getUpgradedHealth());
	}

	[Fact]
	public void SpendingMoreThanOwnedLeavesZero()
	{
		// Taking 501 from 500 stops at 0 rather than going negative.
		PreferenceManager.addCash(-501);
		Assert.Equal(0, PreferenceManager.GetCash());
	}

	[Fact]
	public void SecondGiftOnSameDayGivesNothing()
	{
		// The menu's start already gave day 1, so a second call on the same day keeps the count
		// and the coins.
		DailyGiftManager gift = Gift(0, 1);
		int coins = PreferenceManager.GetCoins();
		gift.GetDailyGift();
		Assert.Equal(1, PreferenceManager.getDayCount());
		Assert.Equal(coins, PreferenceManager.GetCoins());
	}

	[Fact]
	public void SeventhDayGivesBombOrShield()
	{
		// Day 7 gives one bomb or one shield and no coins or cash.
		Gift(6, 1);
		Assert.Equal(1, PreferenceManager.GetWeaponBought("Bomb") + PreferenceManager.GetWeaponBought("Shield"));
		Assert.Equal(500, PreferenceManager.GetCoins());
		Assert.Equal(500, PreferenceManager.GetCash());
	}

	// Owning the first weapon and affording nothing better, the player is offered nothing.
	[Fact]
	public void LevelCompleteOffersNoWeaponAlreadyOwned()
	{
		// With 1000 cash and RocketI owned, the level-complete store panel stays hidden after a
		// frame.
		PreferenceManager.addCash(500);
		PreferenceManager.SetWeaponBought("RocketI", 1);
		LevelCompleteScript complete = Complete(1, 1, 3, 1000, 250);
		Engine.Frame();
		Assert.False(complete.transform.Find("LevelCompleteStore").gameObject.activeSelf);
	}

	[Fact]
	public void WeaponTooDearIsNotBoughtAndOpensInApp()
	{
		UIMainMenu menu = Menu();
		// 500 cash is below RocketI's 650, so nothing is bought and the in-app screen opens.
		menu.storeView.buyWeaponPressed();
		Assert.Equal(0, PreferenceManager.GetWeaponBought("RocketI"));
		Assert.Equal(500, PreferenceManager.GetCash());
		Assert.True(menu.InAppView.activeSelf);
	}

	[Fact]
	public void BombIsBoughtAgainNotSelected()
	{
		StoreMain store = Menu().storeView;
		// Five presses of next reach the bomb. Two buys at 75 each take cash from 500 to 350, and
		// the selected weapon stays 0.
		for (int i = 0; i < 5; i++) store.weaponNextPressed();
		store.buyWeaponPressed();
		store.buyWeaponPressed();
		Assert.Equal(2, PreferenceManager.GetWeaponBought("Bomb"));
		Assert.Equal(350, PreferenceManager.GetCash());
		Assert.Equal("You Have 2 Bomb", Text(store.WeaponView, "WeaponCountText"));
		Assert.Equal(0, PreferenceManager.GetSelectedWeapon());
	}

	[Fact]
	public void PaidPurchaseAddsCash()
	{
		InAppScreenHandler inApp = InApp(Menu());
		// Records product "aa0001" as bought, so offer 1 adds 1000 cash, from 500 to 1500.
		GoogleIAB.markBoughtForTest("aa0001");
		inApp.SendMessage("Offer1Selected");
		Assert.Equal(1500, PreferenceManager.GetCash());
		Assert.Equal("1500", inApp.currentCurrency.text);
	}

	[Fact]
	public void ExchangeNeedsHundredCash()
	{
		// 50 cash is below the 100 the exchange needs, so both amounts stay as they are.
		PreferenceManager.addCash(-450);
		InApp(Menu()).SendMessage("Offer6Selected");
		Assert.Equal(50, PreferenceManager.GetCash());
		Assert.Equal(500, PreferenceManager.GetCoins());
	}

	[Fact]
	public void ReplayedLevelGivesNoSecondReward()
	{
		// The second completion of the same level adds no coins, cash or upgrades.
		Complete(1, 10, 3, 1000, 250);
		Complete(1, 10, 3, 1000, 250);
		Assert.Equal(654, PreferenceManager.GetCoins());
		Assert.Equal(526, PreferenceManager.GetCash());
		Assert.Equal(3, PreferenceManager.GetUpgradeBought("Health"));
	}

	[Fact]
	public void LastEpisodeUnlocksNoFurther()
	{
		// Episode 5 has no next episode, so none is unlocked and CURRENT_EP stays 5.
		Complete(5, 10, 3, 1000, 250);
		Assert.False(PreferenceManager.getEpisodeUnlockedStatus(6));
		Assert.Equal(5, Constant.CURRENT_EP);
	}
}
