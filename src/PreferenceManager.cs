/*
 * Keeps the player's progress and purchases as strings in SharedPrefHandler: episode unlocks and
 * completions, level stars, weapon and upgrade counts, cash, coins, flags, day count and last
 * login. Integers are converted in GetIntFromPrefs and SetIntInPrefs. Everyday reads use the self
 * store. The target store is read only by the two copy-from-target methods, and Unity's
 * PlayerPrefs only by the migration and the tutorial flag. The bulk methods fill self from
 * PlayerPrefs or target, and the last one merges each key by higher value or by sum. Upgrade
 * counts feed stat formulas that interpolate linearly over 23 levels.
 */
using UnityEngine;
using System;
using System.Globalization;

public class PreferenceManager
{

    /// <summary>
    /// Key names and prefixes. Indexed keys append a number or name, so episode 3 is "EP3", its
    /// completion is "EP_COMPLETED3", and level 5 of episode 2 is "EP2_LVL5".
    /// </summary>
    private class SharedPreference { 
        public static string EPISODE_COMPLETED = "EP_COMPLETED";
        public static string EPISODE = "EP";
         public static string LEVEL = "LVL";
        public static string CASH = "CASH";
        public static string COINS = "COINS";
        public static string WEAPON = "W";
        public static string SELECTED_WEAPON = "SELECTED_WEAPON";
        public static string UPGRADE = "U";   //UPGRADE  : Fire Speed, Attack, Health, Regeneration, Weapon Slot
        public static string ADS_REMOVED = "ADS_REMOVED";
        public static string HasRated = "HasRated";
        public static string HasLikedFB = "HasLikedFB";
        public static string LevelCompleteScreenCounter = "LCSCounter";
        public static string DAY_COUNT = "DayCount";
        public static string TIMESTAMP_TAG = "LOGIN_TIMESTAMP";
    }
	/// <summary>
	/// Starting balances, written by setStartCash and setStartCoins the first time GetCash or
	/// GetCoins finds no stored value.
	/// </summary>
	public static int INITIAL_CASH = 500;
	public static int INITIAL_COINS = 500;
	public static int MIN_HEALTH = 100;
	public static int MAX_HEALTH = 330;
	public static float MIN_REGEN_PERCENTAGE = 2f;
	public static float MAX_REGEN_PERCENTAGE = 5f;
	/// <summary>
	/// The rate-of-fire value falls as upgrades are bought, so MIN is the larger number: 0.125 at
	/// level 0 down to 0.0185 at level 23.
	/// </summary>
	public static float MIN_RATE_OF_FIRE = 0.125f;
	public static float MAX_RATE_OF_FIRE = 0.0185f;
	/// <summary>
	/// The number of steps the stat formulas divide by. SetUpgradeBought caps counts at the same
	/// 23.
	/// </summary>
	static float UpgradeLevels = 23;
	public static float MIN_Primary_Bullet_Attack=20f; //large minimum so we can increase theSMALL increment
	public static float MAX_Primary_Bullet_Attack=56f;

	public static void SaveEpisodeUnlocked(int EpisodeNumber)
	{
		SetIntInPrefs( SharedPreference.EPISODE + EpisodeNumber, 1 );
	}
	public static bool getEpisodeUnlockedStatus( int EpisodeNumber )
	{
		// Episode 1, and any lower number, counts as unlocked without a stored flag.
		if( EpisodeNumber <= 1 )
			return true;
		// Only a stored 1 counts as unlocked, and a missing key reads as 0.
		return GetIntFromPrefs( SharedPreference.EPISODE + EpisodeNumber,0, true )==1;
	}

	public static void SaveEpisodeCompleted (int EpisodeNumber)   //   Episode Complete
	{
		SetIntInPrefs( SharedPreference.EPISODE_COMPLETED + EpisodeNumber, 1 );
	}
	public static bool getEpisodeCompleted (int EpisodeNumber) //"EP_COMPLETED" 
	{
		return GetIntFromPrefs( SharedPreference.EPISODE_COMPLETED + EpisodeNumber,0, true )==1;
	}


	public static void SaveIsAdsRemoved()
	{
		SetIntInPrefs( SharedPreference.ADS_REMOVED, 1 );
	}
	public static bool getIsAdsRemoved()
	{
		return GetIntFromPrefs(SharedPreference.ADS_REMOVED,0, true )==1;
	}


	public static void SaveLevelComplete(int episode, int Level,int stars)  
	{
		// Stores the star count itself and overwrites any earlier value for that level.
		SetIntInPrefs( SharedPreference.EPISODE + episode + "_" + SharedPreference.LEVEL + Level, stars );
	}
	public static int GetLevelCompleteStatus(int episode, int Level)
	{
		// Returns 0 for a level that was never saved.
		return GetIntFromPrefs( SharedPreference.EPISODE + episode + "_" + SharedPreference.LEVEL + Level,0, true );
	}

	public static void SetWeaponBought(string weaponName, int count)  
	{
		// Adds count to the stored total. A missing key starts from 0, so buying 2 of a new weapon
		// stores 2.
		SetIntInPrefs( SharedPreference.WEAPON + weaponName, GetWeaponBought(weaponName)+count );
	}


	public static void SetWeaponConsumed(string weaponName, int count)  
	{
		SetIntInPrefs( SharedPreference.WEAPON + weaponName, GetWeaponBought(weaponName)-count );
	}

	public static int GetWeaponBought(string weaponName)
	{
		return GetIntFromPrefs( SharedPreference.WEAPON +weaponName,0, true );
	}


	//Upgrade Bought where name suggests : Fire Speed,Attack,Health,Regeneration,SecondaryWeapon
	public static void SetUpgradeBought(string upgradeName, int count)  
	{

		//Get Current Status then set upon whether this purchase is possible.
		int current = GetUpgradeBought(upgradeName);
		// A purchase that would pass 23 is dropped whole rather than clamped. At 22, buying 2
		// would make 24, so nothing is stored and the count stays 22.
		if(current+count<=23)
		{
			SetIntInPrefs( SharedPreference.UPGRADE +upgradeName, current+count );
		}

	}
	public static int GetUpgradeBought(string upgradeName)
	{
		return GetIntFromPrefs( SharedPreference.UPGRADE +upgradeName,0, true );
	}
	public static int GetCash()
	{
		// -10000 marks a missing key. The first read seeds INITIAL_CASH and then reads again, so a
		// fresh install returns 500.
		int val = GetIntFromPrefs( SharedPreference.CASH,-10000, true );
		if( val==-10000 ) {
			setStartCash();
			return GetCash();
		}
		return val;
	}
	static void setStartCash()
	{
		SetIntInPrefs( SharedPreference.CASH, INITIAL_CASH );
	}
	public static void addCash( int cash ) //both +ve and -ve can be passed
	{
		// The result is clamped at 0: with 300 stored, addCash(-500) stores 0 rather than -200.
		// Either branch reads GetCash, which seeds the start value first if needed.
		if( GetCash() + cash < 0 ) {
			SetIntInPrefs( SharedPreference.CASH, 0 );
		} else {
			SetIntInPrefs( SharedPreference.CASH, GetCash()+cash );
		}
	}

	public static int GetCoins()
	{
		// Uses the same sentinel scheme as GetCash and seeds INITIAL_COINS.
		int val = GetIntFromPrefs( SharedPreference.COINS,-10000, true );
		if( val==-10000 ) {
			setStartCoins();
			return GetCoins();
		}
		return val;
	}
	static void setStartCoins()
	{
		SetIntInPrefs( SharedPreference.COINS, INITIAL_COINS );
	}
	public static void addCoins( int Coins ) //both +ve and -ve can be passed
	{
		// Clamped at 0 in the same way as addCash.
		if( GetCoins() + Coins < 0 ) {
			SetIntInPrefs( SharedPreference.COINS, 0 );
		} else {
			SetIntInPrefs( SharedPreference.COINS, GetCoins()+Coins );
		}
	}
	public static void SetSelectedWeapon(int selectedWeaponId)
	{
		SetIntInPrefs( SharedPreference.SELECTED_WEAPON, selectedWeaponId );
	}
	public static int GetSelectedWeapon()
	{
		// Returns 0 when no weapon was ever selected.
		return GetIntFromPrefs( SharedPreference.SELECTED_WEAPON, 0, true);
	}

	//Has Rated
	public static void SetHasRatedUs()
	{
		SetIntInPrefs( SharedPreference.HasRated, 1 );
	}
	public static bool GetHasRatedUs()
	{
		return GetIntFromPrefs( SharedPreference.HasRated,0, true ) == 1;
	}
	
	//Has Liked FB
	public static void SetHasLikedFB()
	{
		SetIntInPrefs( SharedPreference.HasLikedFB, 1 );
	}
	public static bool GetHasLikedFB()
	{
		return GetIntFromPrefs( SharedPreference.HasLikedFB,0, true ) == 1;
	}

	public static void incrementLevelCompleteScreenCounter()
	{
		SetIntInPrefs( SharedPreference.LevelCompleteScreenCounter, GetLevelCompleteScreenCounter()+1 );
	}

	public static int GetLevelCompleteScreenCounter()
	{
		// Defaults to 1, so the first increment stores 2.
		return GetIntFromPrefs( SharedPreference.LevelCompleteScreenCounter,1, true );
	}

	private static int GetIntFromPrefs(string tag, int defVal, bool self)
	{
		// self chooses between GetValueSelf and GetValueTarget. The default is passed as a string,
		// and the result goes through int.Parse, which throws FormatException if the stored text
		// is not an integer.
		if(self)
			return int.Parse(SharedPrefHandler.GetValueSelf(tag, defVal.ToString()));
		else
			return int.Parse(SharedPrefHandler.GetValueTarget(tag, defVal.ToString()));
	}

	private static void SetIntInPrefs(string tag, int val)
	{
		// Every integer is stored as its decimal string.
		SharedPrefHandler.SetValue(tag, val.ToString());
	}
	/// <summary>
	/// only to be used to move a player's pref from PlayerPrefs to shared prefs
	/// </summary>
	public static void MovePlayerPrefsToUnityPrefs()
	{
		Debug.LogError(",,,,,,,,,,,,,,,,,,,,,,,,,,,,,, MovePlayerPrefsToUnityPrefs");

		// Episode flags are copied only when set to 1, so a 0 in PlayerPrefs never clears an
		// unlock already in the shared store.
		for(int episode=1; episode<= 5; episode++)
		{
			bool status =PlayerPrefs.GetInt( SharedPreference.EPISODE + episode, 0 )==1;
			if(status)
				SetIntInPrefs(SharedPreference.EPISODE + episode, 1);
		}

		for(int episode=1; episode<= 5; episode++)
		{
			bool status =PlayerPrefs.GetInt( SharedPreference.EPISODE_COMPLETED + episode, 0 )==1;
			if(status)
				SetIntInPrefs(SharedPreference.EPISODE_COMPLETED + episode, 1);
		}

		SetIntInPrefs(SharedPreference.ADS_REMOVED, PlayerPrefs.GetInt( SharedPreference.ADS_REMOVED,0));



		// Stars for episodes 1 to 5, levels 1 to 10, are copied unconditionally, so a level
		// missing from PlayerPrefs is written as 0.
		for(int episode=1; episode<= 5; episode++)
		{
			for(int level = 1; level<= 10; level++) {
				SetIntInPrefs(SharedPreference.EPISODE + episode + "_" + SharedPreference.LEVEL + level,
				              PlayerPrefs.GetInt( SharedPreference.EPISODE + episode + "_" + SharedPreference.LEVEL + level, 0 ));
			}
		}


		// Weapon keys use the Constant.SecondaryWeapon name for ids 1 to 9. Zero counts are
		// skipped, so existing shared counts are kept.
		for(int i=1; i<10; i++)
		{
			int count =PlayerPrefs.GetInt( SharedPreference.WEAPON + ((Constant.SecondaryWeapon)i).ToString(), 0 );
			if(count!=0)
				SetIntInPrefs(SharedPreference.WEAPON + ((Constant.SecondaryWeapon)i).ToString(), count);
		}

		// Upgrade ids 1 to 5 are keyed by their Constant.Upgrades name, with the same skip on
		// zero.
		for(int i=1; i<6; i++)
		{ //Upgrade
			int count = PlayerPrefs.GetInt( SharedPreference.UPGRADE + ((Constant.Upgrades)i).ToString(), 0 );
			if(count!=0)
				SetIntInPrefs(SharedPreference.UPGRADE + ((Constant.Upgrades)i).ToString(), count);
		}
		// Cash and coins move only if PlayerPrefs holds them, so an absent key never writes the
		// -10000 sentinel over the shared balance.
		if(PlayerPrefs.GetInt( SharedPreference.CASH ,-10000)!=-10000)
			SetIntInPrefs(SharedPreference.CASH, PlayerPrefs.GetInt( SharedPreference.CASH, -10000));
		if(PlayerPrefs.GetInt( SharedPreference.COINS, -10000 )!=-10000)
			SetIntInPrefs(SharedPreference.COINS, PlayerPrefs.GetInt( SharedPreference.COINS, -10000));

		// The remaining values overwrite the shared store. When PlayerPrefs lacks them they
		// default to 0, or 1 for the level-complete counter.
		SetIntInPrefs(SharedPreference.SELECTED_WEAPON,
		              PlayerPrefs.GetInt(SharedPreference.SELECTED_WEAPON, 0));
		SetIntInPrefs(SharedPreference.HasRated ,
		              PlayerPrefs.GetInt(SharedPreference.HasRated, 0));
		SetIntInPrefs(SharedPreference.HasLikedFB,
		              PlayerPrefs.GetInt(SharedPreference.HasLikedFB, 0));
		SetIntInPrefs(SharedPreference.LevelCompleteScreenCounter,
		              PlayerPrefs.GetInt(SharedPreference.LevelCompleteScreenCounter, 1));
		SetIntInPrefs(SharedPreference.DAY_COUNT,
		              PlayerPrefs.GetInt(SharedPreference.DAY_COUNT, 0));
		// The timestamp is a string, so it bypasses the int helpers, and a missing one is copied
		// as empty.
		SharedPrefHandler.SetValue(SharedPreference.TIMESTAMP_TAG,
		                           PlayerPrefs.GetString(SharedPreference.TIMESTAMP_TAG, string.Empty));
		SetIntInPrefs("Tutorial", PlayerPrefs.GetInt("Tutorial", 0));
	}


	/// <summary>
	/// only to be used to copy a player's targeted pref to the self key
	/// </summary>
	public static void CopyPrefsFromTargetToSelf()
	{
		Debug.LogError(",,,,,,,,,,,,,,,,,,,,,,,,,,,,,, CopyPrefsFromTargetToSelf");
        string testTag = "testTag";
        int testVal=0;
        // Copies testTag from target to self before anything else, defaulting to 0.
        SetIntInPrefs(testTag, GetIntFromPrefs(testTag, testVal, false));




		// Uses the same keys and rules as MovePlayerPrefsToUnityPrefs, but reads the target store
		// instead of PlayerPrefs.
		for(int episode=1; episode<= 5; episode++)
		{
			bool status =GetIntFromPrefs( SharedPreference.EPISODE + episode, 0, false )==1;
			if(status)
				SetIntInPrefs(SharedPreference.EPISODE + episode, 1);
		}

		for(int episode=1; episode<= 5; episode++)
		{
			bool status =GetIntFromPrefs( SharedPreference.EPISODE_COMPLETED + episode, 0, false )==1;
			if(status)
				SetIntInPrefs(SharedPreference.EPISODE_COMPLETED + episode, 1);
		}

		SetIntInPrefs(SharedPreference.ADS_REMOVED, GetIntFromPrefs( SharedPreference.ADS_REMOVED,0, false));



		for(int episode=1; episode<= 5; episode++)
		{
			for(int level = 1; level<= 10; level++) {
				SetIntInPrefs(SharedPreference.EPISODE + episode + "_" + SharedPreference.LEVEL + level,
				              GetIntFromPrefs( SharedPreference.EPISODE + episode + "_" + SharedPreference.LEVEL + level, 0, false ));
			}
		}


		for(int i=1; i<10; i++)
		{
			int count =GetIntFromPrefs( SharedPreference.WEAPON + ((Constant.SecondaryWeapon)i).ToString(), 0, false );
			if(count!=0)
				SetIntInPrefs(SharedPreference.WEAPON + ((Constant.SecondaryWeapon)i).ToString(), count);
		}

		for(int i=1; i<6; i++)
		{ //Upgrade
			int count = GetIntFromPrefs( SharedPreference.UPGRADE + ((Constant.Upgrades)i).ToString(), 0, false );
			if(count!=0)
				SetIntInPrefs(SharedPreference.UPGRADE + ((Constant.Upgrades)i).ToString(), count);
		}
		if(GetIntFromPrefs( SharedPreference.CASH ,-10000, false)!=-10000)
			SetIntInPrefs(SharedPreference.CASH, GetIntFromPrefs( SharedPreference.CASH, -10000, false));
		if(GetIntFromPrefs( SharedPreference.COINS, -10000, false )!=-10000)
			SetIntInPrefs(SharedPreference.COINS, GetIntFromPrefs( SharedPreference.COINS, -10000, false));

		SetIntInPrefs(SharedPreference.SELECTED_WEAPON,
		              GetIntFromPrefs(SharedPreference.SELECTED_WEAPON, 0, false));
		SetIntInPrefs(SharedPreference.HasRated ,
		              GetIntFromPrefs(SharedPreference.HasRated, 0, false));
		SetIntInPrefs(SharedPreference.HasLikedFB,
		              GetIntFromPrefs(SharedPreference.HasLikedFB, 0, false));
		SetIntInPrefs(SharedPreference.LevelCompleteScreenCounter,
		              GetIntFromPrefs(SharedPreference.LevelCompleteScreenCounter, 1, false));
		SetIntInPrefs(SharedPreference.DAY_COUNT,
		              GetIntFromPrefs(SharedPreference.DAY_COUNT, 0, false));
		// Reads the target timestamp as a raw string, since it is not an int.
		SharedPrefHandler.SetValue(SharedPreference.TIMESTAMP_TAG,
		                           SharedPrefHandler.GetValueTarget(SharedPreference.TIMESTAMP_TAG, string.Empty));
		SetIntInPrefs("Tutorial", GetIntFromPrefs("Tutorial", 0, false));
	}
	/// <summary>
	/// only to be used to copy a player's targeted pref to the self key
	/// </summary>
	public static void CopyPrefsFromTargetToSelfWithConflictResolution()
	{
		Debug.LogError(",,,,,,,,,,,,,,,,,,,,,,,,,,,,,, CopyPrefsFromTargetToSelfWithConflictResolution");
		string testTag = "testTag";
		int testVal=0;
		// The same testTag copy as in CopyPrefsFromTargetToSelf.
		SetIntInPrefs(testTag, GetIntFromPrefs(testTag, testVal, false));

		for(int episode=1; episode<= 5; episode++)
		{
			// Unlock and completion flags merge as a union: a 1 in either store ends as 1 in self.
			bool status =GetIntFromPrefs( SharedPreference.EPISODE + episode, 0, false )==1;
			if(status)
				SetIntInPrefs(SharedPreference.EPISODE + episode, 1);
		}
		
		for(int episode=1; episode<= 5; episode++)
		{
			bool status =GetIntFromPrefs( SharedPreference.EPISODE_COMPLETED + episode, 0, false )==1;
			if(status)
				SetIntInPrefs(SharedPreference.EPISODE_COMPLETED + episode, 1);
		}
		
		if(GetIntFromPrefs( SharedPreference.ADS_REMOVED,0, true )==0) //If not purchased here, take the other value
			SetIntInPrefs(SharedPreference.ADS_REMOVED, GetIntFromPrefs( SharedPreference.ADS_REMOVED,0, false));
		
		
		
		for(int episode=1; episode<= 5; episode++)
		{
			for(int level = 1; level<= 10; level++) {
				// Level stars keep the higher of the two copies.
				SetIntInPrefs(SharedPreference.EPISODE + episode + "_" + SharedPreference.LEVEL + level,
				              Mathf.Max(GetIntFromPrefs( SharedPreference.EPISODE + episode + "_" + SharedPreference.LEVEL + level, 0, false ),
				                        GetIntFromPrefs( SharedPreference.EPISODE + episode + "_" + SharedPreference.LEVEL + level, 0, true )));
			}
		}
		
		
		for(int i=1; i<10; i++)
		{
			// Weapons 6 and 7 are summed across both stores, so self 3 and target 2 give 5. Every
			// other weapon keeps the higher count.
			int _target =GetIntFromPrefs( SharedPreference.WEAPON + ((Constant.SecondaryWeapon)i).ToString(), 0, false );
			int _self =GetIntFromPrefs( SharedPreference.WEAPON + ((Constant.SecondaryWeapon)i).ToString(), 0, true );
			
			if( (i==6 || i==7 ) )
			{
				SetIntInPrefs(SharedPreference.WEAPON + ((Constant.SecondaryWeapon)i).ToString(), 
				              _target+_self);
			} else {
				//Simple Conflict Resolution between this..
				if( _target > _self )
					SetIntInPrefs(SharedPreference.WEAPON + ((Constant.SecondaryWeapon)i).ToString(), _target);
				//Else Do nothing, as our value is already higher than target value.
			}
			
			
		}
		
		for(int i=1; i<6; i++)
		{ //Upgrade
			int _target = GetIntFromPrefs( SharedPreference.UPGRADE + ((Constant.Upgrades)i).ToString(), 0, false );
			int _self = GetIntFromPrefs( SharedPreference.UPGRADE + ((Constant.Upgrades)i).ToString(), 0, true );
			
			//likewise simple conflict resolution between this..
			if( _target > _self )
				SetIntInPrefs(SharedPreference.UPGRADE + ((Constant.Upgrades)i).ToString(), _target);
			//Else Do nothing, as our value is already higher than target value.
			
		}
		
		// When both stores hold positive cash, the amounts are summed through addCash: self 300
		// and target 200 give 500. If self is missing (-10000) or not positive, it is replaced by
		// target. If target is not positive, self is left as it is.
		if(GetIntFromPrefs( SharedPreference.CASH ,-10000, false)>0)
			if (GetIntFromPrefs( SharedPreference.CASH ,-10000, true)>0)
				addCash( GetIntFromPrefs( SharedPreference.CASH ,-10000, false) );
			else
				SetIntInPrefs(SharedPreference.CASH, GetIntFromPrefs( SharedPreference.CASH, -10000, false));
		// Coins follow the same rule as cash.
		if(GetIntFromPrefs( SharedPreference.COINS, -10000, false )>0)
			if (GetIntFromPrefs( SharedPreference.COINS, -10000, true)>0)
				addCoins( GetIntFromPrefs( SharedPreference.COINS, -10000, false ) );
			else
				SetIntInPrefs(SharedPreference.COINS, GetIntFromPrefs( SharedPreference.COINS, -10000, false));
		
		// These three values are taken from target outright and overwrite self.
		SetIntInPrefs(SharedPreference.HasRated ,
		              GetIntFromPrefs(SharedPreference.HasRated, 0, false));
		SetIntInPrefs(SharedPreference.HasLikedFB,
		              GetIntFromPrefs(SharedPreference.HasLikedFB, 0, false));
		SetIntInPrefs(SharedPreference.LevelCompleteScreenCounter,
		              GetIntFromPrefs(SharedPreference.LevelCompleteScreenCounter, 1, false));
		// Tutorial keeps the higher value. SELECTED_WEAPON, DAY_COUNT and the login timestamp are
		// not touched here, so self's values remain.
		SetIntInPrefs("Tutorial", Mathf.Max(GetIntFromPrefs("Tutorial", 0, false), GetIntFromPrefs("Tutorial", 0, true)));
	
	}

	public static int getUpgradedHealth()
	{
		// (330 - 100) / 23 is float division and gives exactly 10, so health is 100 + 10 per
		// level: 5 levels give 150 and 23 give 330. The cast to int truncates.
		int upgradedHealth = (int)(MIN_HEALTH + (float)((MAX_HEALTH - MIN_HEALTH)/ UpgradeLevels) *GetUpgradeBought(Constant.Upgrades.Health.ToString()));
		return upgradedHealth;
	}
	public static float getUpgradedRegenration()
	{
		// Each level adds 3/23, about 0.13, rising from 2 at level 0 to 5 at level 23.
		float upgradedRegenration =  MIN_REGEN_PERCENTAGE + (float)((MAX_REGEN_PERCENTAGE - MIN_REGEN_PERCENTAGE)/UpgradeLevels)* GetUpgradeBought(Constant.Upgrades.Regeneration.ToString()); //Per Sec
		return upgradedRegenration;
	}
	public static float getUpgradedRateOfFire()
	{
		// The step is 0.1065 / 23, about 0.00463, taken off per level, so 10 levels give about
		// 0.0787.
		float incrementPerLevel = (MIN_RATE_OF_FIRE - MAX_RATE_OF_FIRE) / UpgradeLevels;
		float upgradedROF = MIN_RATE_OF_FIRE - incrementPerLevel * GetUpgradeBought(Constant.Upgrades.FireSpeed.ToString()) ;
		return upgradedROF;
	}
	public static float getUpgradedAttack()
	{
		// Each level adds 36/23, about 1.57, so 10 levels give about 35.65 and 23 levels give 56.
		float incrementPerLevel = (MAX_Primary_Bullet_Attack - MIN_Primary_Bullet_Attack) / UpgradeLevels;
		float upgradedAttack = MIN_Primary_Bullet_Attack + incrementPerLevel*GetUpgradeBought(Constant.Upgrades.Attack.ToString());
		return upgradedAttack;
	}

	public static void setTutorialPlayed()
	{
		// Written to both PlayerPrefs and the shared store, and tutorialIntFun reads both.
		PlayerPrefs.SetInt("Tutorial", 1);
		SetIntInPrefs("Tutorial", 1);
	}
	public static bool getHasTutorialPlayed()
	{
		return tutorialIntFun()==1;
	}
	public static int tutorialIntFun()
	{
		// A 1 in either store counts as played.
		return Mathf.Max(PlayerPrefs.GetInt("Tutorial", 0), GetIntFromPrefs("Tutorial", 0, true));
	}

	public static void resetDayCount()
	{
		SetIntInPrefs(SharedPreference.DAY_COUNT, 0);
	}

	public static void setDayCount()
	{
		// Increments the wrapped value from getDayCount, not the raw stored one.
		SetIntInPrefs(SharedPreference.DAY_COUNT, getDayCount()+1);
	}

	public static int getDayCount()
	{
		int val = GetIntFromPrefs(SharedPreference.DAY_COUNT, 0, true);
		// Only values above 7 wrap, so 7 stays 7 and 8 reads as 1. After resetDayCount stores 0,
		// setDayCount stores 1 to 7, then 8, which reads as 1, and the next call stores 2. Reads
		// therefore cycle from 1 to 7.
		if(val>7)
			val = val % 7;
		return val;
	}

	public static void setLastLoginDate()
	{
		// Stores local time in the round-trip "o" format, which includes the UTC offset.
		SharedPrefHandler.SetValue(SharedPreference.TIMESTAMP_TAG, DateTime.Now.ToString("o", CultureInfo.InvariantCulture));
	}
	/// <summary>
	/// Pref value is picked directly from the shared pref 
	/// values will have been conflict resolved prior
	/// </summary>
	/// <returns>The last login date of user.</returns>
	public static DateTime getLastLoginDate()
	{
		string lastLoginDateString = SharedPrefHandler.GetValueSelf(SharedPreference.TIMESTAMP_TAG, string.Empty);
		// An empty value, which is the default for a missing key, returns DateTime.MinValue,
		// earlier than any real date.
		if(lastLoginDateString == string.Empty)
			return DateTime.MinValue;
		// Saved in the round-trip format since the culture can change between save and load; a
		// date an earlier version saved in the current culture is parsed as it was written.
		DateTime lastLoginDate;
		if(DateTime.TryParseExact(lastLoginDateString, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out lastLoginDate))
			return lastLoginDate;
		// DateTime.Parse throws FormatException if the text fits neither form.
		return DateTime.Parse(lastLoginDateString);
	}
}
