/*
 * Shared static game state and helpers. It holds tuning numbers, tags, ad and audio controls,
 * pause flags and progress counters, all in static fields that any script can read and write.
 * Level and boss health come from per-level steps worked out once, at type initialization, from
 * the min, max and count fields. Pausing goes through GAME_TIMESCALE rather than Unity's
 * Time.timeScale, and _sync lets a coroutine wait until it returns to 1. Most ad helpers return
 * early when AdsRemoved is set, and several swallow any exception from the plugin call. Nested
 * enums name the bullet, enemy, weapon, pickup and sound kinds used across the game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class Constant
{
	public const int Rocket1_Damage = 25;
	public const int Rocket2_Damage = 35;
	public const int TrackerGun_Damage = 45;
	public const int Lazer_Damage = 65;
	public const int LazerTracker_Damage = 55;
	public const int Twin_Lazer_Damage = 200;
	public const string TAG_BGMUSIC = "BGMusic";
	public const string TAG_SOUNDMANAGER = "SoundManager";
	public const string PH_MOREGAMES = "more_games";
	public const string PH_GAMELAUNCH = "game_launch";
	public const string PH_GAMERESUME = "game_resume";
	public const string PH_MAINMENU = "main_menu";
	public const string TAG_MOPUB = "mopub";
	public const string PH_WOG_1 = "wog1";
	public const string TAPJOY_APP_SECRET_KEY = "YOUR_TAPJOY_SECRET_KEY";
	public const string TAPJOY_APP_ID = "YOUR_TAPJOY_APP_ID";
	/// <summary>
	/// PLATFORM is compared against P_ANDROID and P_AMAZON; its value 0 matches P_ANDROID.
	/// </summary>
	public const int P_ANDROID = 0;
	public const int P_AMAZON = 1;
	public const int PLATFORM = 0;
	public const string MP_BannerAd = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
	public const string MP_AllInterstitial = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";

	/// <summary>
	/// Cache filled by getSoundManager on its first successful lookup.
	/// </summary>
	private static SoundManagerScript soundManager;

	public static float SCREEN_WIDTH = 480f;
	public static float SCREEN_HEIGHT = 800f;
	public static int RATE_US_CASH_REWARD = 50;
	public static int FB_LIKE_CASH_REWARD = 50;
	public static bool IS_LEVEL_COMPLETE_SCREEN_ACTIVE = false;
	public static bool IS_TUTORIAL_ACTIVE = false;
	public static string APP_URL = "market://details?id=com.example.game";
	public static string TARGET_APP_URL = "market://details?id=com.example.game2";
	public static CurrentView selectedView = CurrentView.MAIN;
	public static bool isGiftReceived = false;

	public static string[,] bulletData = { {"1", "20", "bullet", "1"},
	                                       {"2", "40", "bomb", "2"} };

	/// <summary>
	/// Parsed by parseJsonToBulletsData. The keys here are unquoted, so this text is not strict
	/// JSON until that method quotes them.
	/// </summary>
	public static string bullets = "{0:{id:0,Speed:10,demage:10,spriteName:\"bomb\",pattern:0},1:{id:1,Speed:10,demage:10,spriteName:\"jet\",pattern:1},2:{id:2,Speed:10,demage:10,spriteName:\"bomb\",pattern:2},3:{id:3,Speed:10,demage:10,spriteName:\"bomb\",pattern:0},4:{id:4,Speed:10,demage:10,spriteName:\"bomb\",pattern:0}}";
	public static string units = "{0:{id:0,name:\"apache\",theater:0,Speed:10,health:100,dafaultBullet:1}{1:{id:0,name:\"apache\",theater:0,Speed:10,health:100,dafaultBullet:1}{2:{id:0,name:\"apache\",theater:0,Speed:10,health:100,dafaultBullet:1}{3:{id:0,name:\"apache\",theater:0,Speed:10,health:100,dafaultBullet:1}{4:{id:0,name:\"apache\",theater:0,Speed:10,health:100,dafaultBullet:1}}";

	public static int TOTAL_ENVIRONMENT = 5;
	public static string TAG_GROUND = "ground";
	public static string TAG_SEA = "sea";
	public static string TAG_CARRIER = "carrier";
	public static string TAG_TOWER = "tower";
	public static string TAG_PLAYER = "Player";
	public static float MIN_HEALTH = 20f;
	public static float MAX_HEALTH = 250f;
	public static int TOTAL_LEVELS = 50;
	/// <summary>
	/// Static initializers run in textual order, so this line must stay below MIN_HEALTH,
	/// MAX_HEALTH and TOTAL_LEVELS, or it would read zeros. With the current values it is (250 -
	/// 20) / 50 = 4.6. It is computed only once, so changing those fields later does not update it.
	/// </summary>
	public static float HEALTH_STEP = (MAX_HEALTH - MIN_HEALTH) / TOTAL_LEVELS;
	public static float BOSS_STOPTIME = 8f;
	public static int CURRENT_EP = 1;
	public static int CURRENT_LVL = 1;
	public static int LEVEL_PER_EPISODE = 10;
	public static float BOSS_MIN_HEALTH = 100f;
	public static float BOSS_MAX_HEALTH = 1100f;
	public static int SELECTED_SECONDARY_WEAPON = 0;
	/// <summary>
	/// (1100 - 100) / 10 = 100. Like HEALTH_STEP, it depends on the fields above it being
	/// initialized first and stays fixed after type initialization.
	/// </summary>
	public static float BOSS_HEALTH_STEP = (BOSS_MAX_HEALTH - BOSS_MIN_HEALTH) / LEVEL_PER_EPISODE;
	public static int BestPerformancePercentage = 80;
	public static int MediumPerformancePercentage = 60;
	public static float MAX_PLAYER_SHEILD = 100f;
	public static Player_Sheild_Type selectSheild = Player_Sheild_Type.Shield3;
	public static Player_Secondary_Weapon_Type secondaryWeaponType = Player_Secondary_Weapon_Type.None;
	public static bool isPausedVar = false;
	/// <summary>
	/// Game-side time scale changed by pauseGame and resumeGame. Unity's Time.timeScale is not
	/// touched by those methods.
	/// </summary>
	public static float GAME_TIMESCALE = 1f;
	public static float GroundEnemyCount = 0f;
	public static float EnemyDeathCount = 0f;
	public static bool isMusicEnabled = true;
	public static bool AdsRemoved = false;
	public static bool TAPJOY_INIT = false;
	public static bool isLaunched = true;
	public static bool isBannerLoaded = false;
	public static bool showInterstatialWhenLoaded = false;
	public static int TEMP_EPI = 1;
	public static int TEMP_LVL = 1;
	public static bool ShowStoreOnMain = false;
	public static float SUICIDER_HIT_DAMAGE = 30f;
	public static float NORMALENEMY_HIT_DAMAGE = 5f;
	public static float BOMB_DAMAGE = 50f;

	/// <summary>
	/// Returns the direction from startVect to destVect in radians, in the range -π to π. For
	/// example, a start of (0,0) and a destination of (1,1) give Atan2(1, 1), about 0.785.
	/// </summary>
	public static float getAngle(Vector2 destVect, Vector2 startVect)
	{
		float dx = destVect.x - startVect.x;
		float dy = destVect.y - startVect.y;
		float angle = Mathf.Atan2(dy, dx);
		return angle;
	}

	/// <summary>
	/// Maps each sprite kind to a fixed sprite index; the indices are not in enum order.
	/// </summary>
	public static int getBulletSpriteId(BulletSprite mBulletSprite)
	{
		switch (mBulletSprite)
		{
			case BulletSprite.Rocket:
				return 1;
			case BulletSprite.YellowBullet:
				return 7;
			case BulletSprite.LaserShotGreen:
				return 9;
			case BulletSprite.LaserShotRed:
				return 8;
			case BulletSprite.Laser:
				return 10;
			case BulletSprite.Boss_BackMidFireBall:
				return 14;
			case BulletSprite.Boss_FrontFireball:
				return 13;
			case BulletSprite.Boss_FrontMidFireball:
				return 12;
			case BulletSprite.Boss_BarrelFireball:
				return 11;
			case BulletSprite.Fire1:
				return 18;
			case BulletSprite.Fire2:
				return 19;
			case BulletSprite.Fire3:
				return 16;
			case BulletSprite.Fire4:
				return 17;
			case BulletSprite.Boss5Lazer:
				return 26;
			case BulletSprite.LazerLongChain:
				return 28;
			case BulletSprite.BossLazerScaled:
				return 0;
			case BulletSprite.Laser2:
				return 29;
			case BulletSprite.Boss9Fire1:
				return 31;
			case BulletSprite.Boss9Fire2:
				return 30;
			case BulletSprite.Boss9Fire3:
				return 32;
			case BulletSprite.Boss9Fire4:
				return 33;
			case BulletSprite.SpawnerFire:
				return 35;
			case BulletSprite.TeleporterFire:
				return 34;
			case BulletSprite.Boss10Fire1:
				return 36;
			case BulletSprite.Boss10Fire2:
				return 37;
			// Reached only for values outside the enum, such as a cast int, and gives the same
			// index as Rocket.
			default:
				return 1;
		}
	}

	/// <summary>
	/// Each intensity step doubles the damage: Low 1, Medium 2, High 4, Extreme 8. Out-of-range
	/// values fall back to 1.
	/// </summary>
	public static int getBulletDamage(BulletDamageIntensity mBulletDamage)
	{
		switch (mBulletDamage)
		{
			case BulletDamageIntensity.Low:
				return 1;
			case BulletDamageIntensity.Medium:
				return 2;
			case BulletDamageIntensity.High:
				return 4;
			case BulletDamageIntensity.Extreme:
				return 8;
			default:
				return 1;
		}
	}

	public static Dictionary<int, DTO.BulletMetaInfo> parseJsonToBulletsData(string json)
	{
		// The keys are written unquoted, which LitJson refuses, so they are quoted first.
		LitJson.JsonData data = LitJson.JsonMapper.ToObject(System.Text.RegularExpressions.Regex.Replace(json, @"([{,])(\w+):", "$1\"$2\":"));
		Dictionary<int, DTO.BulletMetaInfo> bulletsData = new Dictionary<int, DTO.BulletMetaInfo>();
		// The outer keys are not used as map keys. Each entry is stored under its own id field, so
		// a later entry with a repeated id replaces the earlier one.
		foreach (string key in data.Keys)
		{
			LitJson.JsonData bullet = data[key];
			// The numeric pattern is cast straight to Bullet_Pattern, so 0 gives STRAIGHT, 1
			// CIRCULAR and 2 FOLLOW.
			bulletsData[(int)bullet["id"]] = new DTO.BulletMetaInfo((int)bullet["id"], (int)bullet["Speed"], (int)bullet["demage"],
				(string)bullet["spriteName"], (Bullet_Pattern)(int)bullet["pattern"]);
		}
		return bulletsData;
	}

	public static float getHealth(int pLevelNumber)
	{
		// The episode shifts the level index. Level 3 in episode 2 gives 20 + 4.6 × (3 + 2 - 1) =
		// 38.4.
		return MIN_HEALTH + HEALTH_STEP * (pLevelNumber + CURRENT_EP - 1);
	}

	public static float getBossHealth(int pLevelNumber)
	{
		// The episode is not used here. getBossHealth(3) gives 100 + 100 × 3 = 400.
		return BOSS_MIN_HEALTH + BOSS_HEALTH_STEP * pLevelNumber;
	}

	public static int SHEILD_INVETORY_COUNT
	{
		get
		{
			return PreferenceManager.GetWeaponBought(Player_Secondary_Weapon_Type.Shield.ToString());
		}
		// The assigned value is taken away from the bought count, and the difference goes to
		// SetWeaponConsumed. With 5 bought, assigning 2 passes 3.
		set
		{
			int remaining = PreferenceManager.GetWeaponBought(Player_Secondary_Weapon_Type.Shield.ToString()) - value;
			Debug.Log(remaining.ToString());
			PreferenceManager.SetWeaponConsumed(Player_Secondary_Weapon_Type.Shield.ToString(), remaining);
		}
	}

	/// <summary>
	/// Callers can yield on the result. A null result makes the coroutine go on after one frame;
	/// otherwise it waits for PauseRoutine to finish.
	/// </summary>
	public static Coroutine _sync(MonoBehaviour onBehaviour)
	{
		if (GAME_TIMESCALE == 1f)
		{
			return null;
		}
		// Unity will not start a coroutine on an inactive object, so this case returns null
		// instead.
		if (!onBehaviour.gameObject.activeSelf)
		{
			return null;
		}
		return onBehaviour.StartCoroutine(PauseRoutine());
	}

	public static IEnumerator PauseRoutine()
	{
		// Checks once per fixed step until the scale is back to 1, then waits one more end of
		// frame.
		while (GAME_TIMESCALE != 1f)
		{
			yield return new WaitForFixedUpdate();
		}
		yield return new WaitForEndOfFrame();
	}

	public static bool isPaused()
	{
		return isPausedVar;
	}

	/// <summary>
	/// Calling it more than once has no further effect. It always returns true.
	/// </summary>
	public static bool pauseGame()
	{
		if (!isPausedVar)
		{
			isPausedVar = true;
			GAME_TIMESCALE = 0f;
		}
		return isPausedVar;
	}

	/// <summary>
	/// Calling it more than once has no further effect. It always returns false.
	/// </summary>
	public static bool resumeGame()
	{
		if (isPausedVar)
		{
			isPausedVar = false;
			GAME_TIMESCALE = 1f;
		}
		return isPausedVar;
	}

	public static int getScore()
	{
		// Truncates the float kill count, so 12.9 would give 12.
		return (int)EnemyDeathCount;
	}

	public static int getBossScore()
	{
		// The score scales with the episode only: episode 3 gives 15000.
		return 5000 * CURRENT_EP;
	}

	public static int getPlayerHealth()
	{
		return PreferenceManager.getUpgradedHealth();
	}

	/// <summary>
	/// Returns null when no object is tagged "Flurry" or when that object has no FlurryManager.
	/// </summary>
	public static FlurryManager getFlurryManager()
	{
		GameObject flurry = GameObject.FindGameObjectWithTag("Flurry");
		if (flurry != null && flurry.GetComponent<FlurryManager>() != null)
		{
			return flurry.GetComponent<FlurryManager>();
		}
		return null;
	}

	public static int getStars()
	{
		// For example, 8 kills out of 10 gives 80%, which earns 3 stars, and 7 out of 10 earns 2.
		// With both counts at 0, the result is NaN, which fails both checks and gives 1 star.
		float percentage = EnemyDeathCount / GroundEnemyCount * 100f;
		if (percentage >= BestPerformancePercentage)
		{
			return 3;
		}
		if (percentage >= MediumPerformancePercentage)
		{
			return 2;
		}
		return 1;
	}

	public static void handleSound()
	{
		// The flag flips even when no music object is found, so it can drift from the audio's
		// actual state.
		GameObject music = GameObject.FindGameObjectWithTag(TAG_BGMUSIC);
		if (isMusicEnabled)
		{
			isMusicEnabled = false;
			if (music != null)
				music.audio.Pause();
		}
		else
		{
			isMusicEnabled = true;
			if (music != null)
				music.audio.Play();
		}
	}

	/// <summary>
	/// A flag of true pauses the music and false resumes it. Each change is made only when the
	/// current playing state differs.
	/// </summary>
	public static void pauseMenuMusic(bool flag)
	{
		GameObject music = GameObject.FindGameObjectWithTag(TAG_BGMUSIC);
		if (music == null)
		{
			return;
		}
		if (flag)
		{
			if (music.audio.isPlaying)
			{
				music.audio.Pause();
			}
		}
		else if (!music.audio.isPlaying)
		{
			music.audio.Play();
		}
	}

	public static SoundManagerScript getSoundManager()
	{
		// Unity makes a destroyed object compare equal to null, so the lookup runs again once the
		// cached manager is gone.
		if (soundManager == null)
		{
			soundManager = GameObject.FindGameObjectWithTag(TAG_SOUNDMANAGER).GetComponent<SoundManagerScript>();
		}
		return soundManager;
	}

	public static void loadBanner()
	{
		if (!AdsRemoved)
		{
			try
			{
				// The flag is set before the call, so it stays true even when createBanner throws
				// and the exception is swallowed.
				isBannerLoaded = true;
				MoPubAndroid.createBanner(MP_BannerAd, MoPubAdPlacement.BottomCenter);
			}
			catch
			{
			}
		}
	}

	public static void showAdmob()
	{
		if (!AdsRemoved)
		{
			try
			{
				MoPubAndroid.createBanner(MP_BannerAd, MoPubAdPlacement.BottomCenter);
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// Unlike the other ad helpers, this one does not check AdsRemoved.
	/// </summary>
	public static void hideAdmob()
	{
		try
		{
			MoPubAndroid.hideBanner(true);
		}
		catch
		{
		}
	}

	public static void LoadMopubInterstitial()
	{
		if (!AdsRemoved)
		{
			// Skips the request while an interstitial is already loaded, so no second request is
			// stacked.
			if (MoPubAndroidManager.INTERSTITIAL_AD_STATE != MoPubAndroidManager.INTERSTITIAL_STATES.LOADED)
			{
				MoPubAndroid.requestInterstitalAd(MP_AllInterstitial);
			}
			else
			{
				Debug.Log("Interstitial is already loaded");
			}
		}
	}

	public static void ShowMopubInterstitial()
	{
		if (!AdsRemoved)
		{
			try
			{
				if (MoPubAndroidManager.INTERSTITIAL_AD_STATE == MoPubAndroidManager.INTERSTITIAL_STATES.LOADED)
				{
					MoPubAndroid.showInterstitalAd();
				}
				else
				{
					Debug.Log("Interstitial is not ready");
				}
				// Runs whether or not an ad was shown, to request the next one.
				// LoadMopubInterstitial skips the request while the state still reads LOADED.
				LoadMopubInterstitial();
			}
			catch
			{
			}
		}
	}

	public static void ShowPHContent(string tag)
	{
		if (!AdsRemoved)
		{
			Debug.Log("showing PH tag : " + tag);
			// Looks up the tagged manager on every call instead of caching it.
			GameObject.FindGameObjectWithTag("UpsightManager").GetComponent<UpsightAdmanager>().SendContentRequest(tag);
		}
	}

	public static void initTapJoy()
	{
		if (!AdsRemoved)
		{
			TapjoyPluginAndroid.RequestTapjoyConnect(TAPJOY_APP_ID, TAPJOY_APP_SECRET_KEY);
		}
	}

	public class TAGS
	{
		public static string BULLET_FACTORY = "BULLET_FACTORY";
	}

	public class CostAndPricing
	{
		public static int EPISODE_UNLOCK_COST_CASH = 1000;
	}

	public enum Bomb_Type
	{
		RADIUS,
		STRAIGHT,
		LRTD
	}

	public enum Boss3Parts
	{
		LeftClaw,
		RightClaw,
		Tail
	}

	public enum BosssGateType
	{
		Left,
		Right,
		Center
	}

	public enum BulletDamageIntensity
	{
		Low,
		Medium,
		High,
		Extreme
	}

	public enum BulletSprite
	{
		Rocket,
		YellowBullet,
		LaserShotGreen,
		LaserShotRed,
		Laser,
		Boss_BackMidFireBall,
		Boss_FrontFireball,
		Boss_FrontMidFireball,
		Boss_BarrelFireball,
		Fire1,
		Fire2,
		Fire3,
		Fire4,
		Boss5Lazer,
		LazerLongChain,
		BossLazerScaled,
		Laser2,
		Boss9Fire1,
		Boss9Fire2,
		Boss9Fire3,
		Boss9Fire4,
		SpawnerFire,
		TeleporterFire,
		Boss10Fire1,
		Boss10Fire2
	}

	/// <summary>
	/// parseJsonToBulletsData relies on this declaration order, because it casts the stored ints to
	/// these values.
	/// </summary>
	public enum Bullet_Pattern
	{
		STRAIGHT,
		CIRCULAR,
		FOLLOW,
		SPIRAL,
		WAVE,
		CLUSTER,
		LASER
	}

	public enum Bullets
	{
		DEFAULT_BULLET,
		MISSIEL,
		LASER
	}

	public enum CurrentView
	{
		MAIN,
		WEAPON,
		UPGRADES
	}

	public enum DAILY_GIFT
	{
		COIN,
		CASH,
		BOMB,
		SHEILD,
		NONE
	}

	public enum EnemyLocation
	{
		GROUND,
		AIR,
		SEA
	}

	public enum EnemyMovePattern
	{
		Prefab,
		TopToDown,
		TopToDownLeft,
		TopToDownRight,
		DownToTop,
		LeftToRight,
		RightToLeft,
		DiagonalLeft,
		DiagonalRight,
		DiagonalLeftCurveOut,
		DiagonalRightCurveOut,
		Zigzag,
		ZigzagLeft,
		ZigzagRight,
		Box,
		BoxLeft,
		BoxRight,
		RandomWaypoint,
		NoMovement,
		LShapeLeft,
		LShapeRight,
		HorizontalDiagonalLeft,
		HorizontalDiagonalRight,
		Pathtype0,
		None
	}

	public enum EnemyType
	{
		Prefab,
		Simple,
		FadeIn,
		Teleporter,
		Deformer,
		Combiner,
		Sucider,
		Tracker,
		MovingTracker,
		Bonus,
		Spawner,
		Trap
	}

	public enum GroupQuantity
	{
		Three,
		Four,
		Five,
		Six
	}

	public enum PICK_UP
	{
		RATE_OF_FIRE,
		BULLET_COUNT,
		FIRE_PATTERN,
		HEALTH_REFILL,
		BULLET_SPEED,
		WAVE_MAGNITUDE,
		NONE
	}

	public enum Player_Secondary_Weapon_Type
	{
		Rocket1,
		TrackerGun,
		Rocket2,
		LazerTracker,
		Lazer,
		Bomb,
		Shield,
		Wingmen,
		TwinLaser,
		None
	}

	public enum Player_Sheild_Type
	{
		Shield1,
		Shield2,
		Shield3,
		Shield4
	}

	/// <summary>
	/// Numbering starts at 1, so a cast between this enum and Player_Secondary_Weapon_Type is off
	/// by one (Rocket1 is 0, RocketI is 1).
	/// </summary>
	public enum SecondaryWeapon
	{
		RocketI = 1,
		TrackerGun = 2,
		RocketII = 3,
		LaserTracker = 4,
		Laser = 5,
		Bomb = 6,
		Shield = 7,
		Wingmen = 8,
		TwinLaser = 9,
		None = 10,
		Lightning = 11,
		TripleFire = 12
	}

	public enum Sounds
	{
		PLAYERHIT,
		PLAYERSHIELDHIT,
		PLAYERDIE,
		PLAYERDROPBOMB,
		PLAYERPICKUPSOUND,
		BOSSEXPLODE,
		BOSSHIT,
		FIRELAZER,
		FIRE1,
		FIRE2,
		FIRE3,
		FIRE4,
		ENEMYDIE
	}

	public enum Theater
	{
		AIR,
		LAND,
		SEA
	}

	/// <summary>
	/// Numbering starts at 1, with None as 6.
	/// </summary>
	public enum Upgrades
	{
		Attack = 1,
		FireSpeed = 2,
		Health = 3,
		Speed = 4,
		Regeneration = 5,
		None = 6
	}
}
