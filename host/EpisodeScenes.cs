/*
 * Builds every battle scene in code. Battle makes the shared player bullet, the player with its
 * cannons and bomb, the bullet factory, the HUD, the pick-ups and the animation paths. Then it
 * either places the tutorial's units for episode 0 and stops, or builds the enemy spawner: air,
 * ground and boss prefabs, the background and the environment patches. Path turns the flat lists
 * in Paths into chains of point objects. Enemy, Gun and Blast assemble an enemy in a fixed child
 * order that later lines depend on. The player bullet and the deformer source are made once and
 * passed down to every builder that needs them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The five episode scenes and the tutorial: one builder, with the episode as a parameter.
public static partial class Scenes
{
	// Each path of EnemyMovePattern as its points, x and y in turn: enemies leave below the screen.
	static readonly Dictionary<string, float[]> Paths = new Dictionary<string, float[]>
	{
		{ "TopToDown", new float[] { 240, 900, 240, -100 } },
		{ "TopToDownLeft", new float[] { 120, 900, 120, -100 } },
		{ "TopToDownRight", new float[] { 360, 900, 360, -100 } },
		{ "DiagonalLeft", new float[] { 480, 900, 0, -100 } },
		{ "DiagonalRight", new float[] { 0, 900, 480, -100 } },
		{ "LeftToRight", new float[] { -40, 600, 520, 600, 520, -100 } },
		{ "RightToLeft", new float[] { 520, 600, -40, 600, -40, -100 } },
		{ "DiagonalLeftCurveOut", new float[] { 480, 900, 240, 400, -40, -100 } },
		{ "DiagonalRightCurveOut", new float[] { 0, 900, 240, 400, 520, -100 } },
		{ "Box", new float[] { 240, 900, 240, 600, 400, 600, 400, 300, 80, 300, 80, -100 } },
		{ "BoxLeft", new float[] { 100, 900, 100, 500, 380, 500, 380, -100 } },
		{ "BoxRight", new float[] { 380, 900, 380, 500, 100, 500, 100, -100 } },
		{ "Zigzag", new float[] { 240, 900, 80, 650, 400, 400, 80, 150, 240, -100 } },
		{ "ZigzagLeft", new float[] { 80, 900, 400, 600, 80, 300, 400, -100 } },
		{ "ZigzagRight", new float[] { 400, 900, 80, 600, 400, 300, 80, -100 } },
		{ "LShapeLeft", new float[] { 400, 900, 400, 400, -40, 400, -40, -100 } },
		{ "LShapeRight", new float[] { 80, 900, 80, 400, 520, 400, 520, -100 } },
		{ "HorizontalDiagonalLeft", new float[] { 520, 700, 240, 700, 0, -100 } },
		{ "HorizontalDiagonalRight", new float[] { -40, 700, 240, 700, 480, -100 } },
	};

	static readonly string[] BossCannons = { "Barrel", "BackLeft", "BackRight", "MidLeft", "MidRight", "FrontLeft", "FrontRight", "FrontMidLeft", "FrontMidRight" };

	static void Episode(int ep)
	{
		Battle(ep);
	}

	/// <summary>
	/// The tutorial is Battle with episode 0, and Battle returns once the tutorial's units are
	/// placed.
	/// </summary>
	static void Tutorial()
	{
		Battle(0);
	}

	// Episode 0 is the tutorial: the bonus enemy, then the units, and no waves.
	static void Battle(int ep)
	{
		// This one bullet prefab feeds the player's cannon, the bullet factory and every enemy
		// cannon built through Gun below.
		PlayerBullet bullet = Engine.Prefab("Bullet").Add<PlayerBullet>();
		bullet.gameObject.Add<tk2dSprite>();
		// Passing true to Box also adds a Rigidbody, as it does for the player and the bomb.
		bullet.gameObject.Box(12, 24, true);
		hitAnimation = HitAnimation();

		GameObject root = Make.Obj("Root", null, 0, 0, typeof(PlayerControlScript));
		// The root's control script gets the level complete and fail screen prefab that
		// LevelCompleteFail builds below.
		root.GetComponent<PlayerControlScript>().LevelCompleteFail = LevelCompleteFail();
		GameObject player = Make.Obj("Player", null, 240, 150, typeof(PlayerEntity), typeof(PlayerCollisionScript), typeof(Apache)).Tagged("Player");
		player.Add<tk2dSprite>().SetSprite("apache");
		player.Box(60, 60, true);
		player.GetComponent<Apache>().playerUnit = player.GetComponent<PlayerEntity>();
		// Set writes the private field Player by reflection, as the HUD's Set does with the same
		// entity.
		root.GetComponent<PlayerControlScript>().Set("Player", player.GetComponent<PlayerEntity>());
		// The player's cannon sits 30 above the player at angle 90, while enemy cannons sit 30
		// below at 270. Its trigger gets an empty time list.
		Gun("Cannon", player.transform, 0, 30, bullet, true, 90).gameObject.Add<TimeTriggerController>().triggerTime = new float[0];
		PlayerBomb bomb = Engine.Prefab("PlayerBomb").Add<PlayerBomb>();
		bomb.gameObject.Add<tk2dSprite>();
		bomb.gameObject.Box(120, 120, true);
		bomb.tag = "Bomb";
		player.GetComponent<PlayerEntity>().bombPrefab = bomb;
		Make.Obj("Bomb", player.transform, 0, 0, typeof(Bomb));
		// The secondary cannon has two child mounts, 25 to the left and 25 to the right of the
		// player's centre.
		CannonSecondryEmo emo = Make.Obj("SecondaryCannon", player.transform, 0, 0, typeof(CannonSecondryEmo)).GetComponent<CannonSecondryEmo>();
		emo.leftCannon = Make.Obj("LeftCannon", emo.transform, -25, 0);
		emo.RightCannon = Make.Obj("RightCannon", emo.transform, 25, 0);

		BulletFactory factory = Make.Obj("BulletFactory", null, 0, 0, typeof(BulletFactory)).Tagged(Constant.TAGS.BULLET_FACTORY).GetComponent<BulletFactory>();
		factory.playerBullet = bullet;
		factory.secondryEmo = Engine.Prefab("SecondryEmo").Add<SecondryEmo>();
		factory.secondryEmo.gameObject.Add<tk2dSprite>();
		factory.secondryEmo.gameObject.Anim(Make.Clip("Default", 1));
		factory.secondryEmo.gameObject.Box(12, 24);
		factory.mAnimationsList = new AnimationClip[5];
		for (int i = 0; i < 5; i++)
		{
			// Each shot flies up from its cannon, the rockets straight, the trackers in a curve.
			factory.mAnimationsList[i] = Make.Clip("Emo" + i, 1.5f);
			// Each clip has three points: the start, a midpoint at height 450 and the end at 900.
			// The midpoint's x is 0 for even i and 40 for odd i, so i = 3 bends 40 in x at 450 and
			// then returns to x 0.
			factory.mAnimationsList[i].positions.AddRange(new[] { Vector3.zero, new Vector3(i % 2 * 40, 450, 0), new Vector3(0, 900, 0) });
		}

		HUDHandler hud = Make.Obj("HUD", null, 0, 0, typeof(HUDHandler)).GetComponent<HUDHandler>();
		hud.player = player.GetComponent<PlayerCollisionScript>();
		hud.healthBar = Make.Obj("HealthBar", hud.transform, 20, 780);
		hud.sheildBar = Make.Obj("SheildBar", hud.transform, 20, 760);
		hud.sheildCount = Make.Text("SheildCount", hud.transform);
		hud.bombCount = Make.Text("BombCount", hud.transform);
		hud.Set("Player", player.GetComponent<PlayerEntity>());

		PickUpScript pickUp = Engine.Prefab("PickUp").Add<PickUpScript>();
		pickUp.gameObject.Add<tk2dSprite>().SetSprite("pickup");
		pickUp.gameObject.Box(40, 40);
		// The pick-up manager stands at (240, 700) and only holds the pick-up prefab.
		Make.Obj("PickUpManager", null, 240, 700, typeof(PickUpManager)).GetComponent<PickUpManager>().mPickUpPrefab = pickUp;

		GameObject sources = Make.Obj("AnimationSources");
		// Each entry of Paths becomes a point chain under AnimationSources, the object the spawner
		// receives as animationSources. ZigzagTeleport, Source and BossSource are roots of their
		// own, and TopToDown is built a second time under SourceContainer.
		foreach (KeyValuePair<string, float[]> path in Paths) Path(path.Key, sources.transform, path.Value);
		Path("ZigzagTeleport", null, 80, 700, 400, 600, 80, 500, 400, 400, 240, -100);
		Path("Source", null, 240, 700, 100, 600, 380, 600);
		Path("TopToDown", Make.Obj("SourceContainer").transform, Paths["TopToDown"]);
		Path("BossSource", null, 240, 640, 240, 600);
		// DeformerSource holds MainSource plus Part1 and Part2, which copy ZigzagLeft and
		// ZigzagRight. Enemy passes it on only for code 8.
		GameObject deformerSource = Make.Obj("DeformerSource");
		Path("MainSource", deformerSource.transform, 240, 700, 240, 500);
		Path("Part1", deformerSource.transform, Paths["ZigzagLeft"]);
		Path("Part2", deformerSource.transform, Paths["ZigzagRight"]);

		if (ep == 0)
		{
			TutorialScript tutorial = Make.Obj("TutorialManager", null, 0, 0, typeof(TutorialScript)).GetComponent<TutorialScript>();
			Make.Text("BonusText", null, "Bonus!").gameObject.Tagged("BonusText");
			// The bonus prefab stays as it is; Unit places a copy of it at (240, 600).
			EnemyScript bonus = Enemy(2, bullet, deformerSource, false);
			Unit(bonus, tutorial, 240, 600);
			tutorial.units = new GameObject[3];
			// Three code 1 copies stand at y 450, 550 and 650. They start inactive and are kept in
			// the tutorial's units array.
			for (int i = 0; i < 3; i++)
				tutorial.units[i] = Unit(Enemy(1, bullet, deformerSource, false), tutorial, 240, 450 + 100 * i).Inactive();
			// Returning here leaves the tutorial with no spawner, boss, background or environment.
			return;
		}

		EnemyContaierHandler spawner = Make.Obj("EnemySpawner", null, 240, 850, typeof(EnemyContaierHandler)).GetComponent<EnemyContaierHandler>();
		spawner.animationSpeed = 3;
		spawner.animationSources = sources;
		spawner.airEnemyPrefabs = new List<EnemyScript>();
		// Slot i holds code i + 1, except that code 3 always gets a tracker, and in episode 5
		// codes 5 and 6 do too. Since && binds before ||, the test reads (ep 5 and code 5) or code
		// 3 or (ep 5 and code 6). For example, episode 5 gives codes 1, 2, 3, 4, 3, 3, 7, 8, 9.
		for (int code = 1; code <= 9; code++) spawner.airEnemyPrefabs.Add(Enemy(ep == 5 && code == 5 || code == 3 || ep == 5 && code == 6 ? 3 : code, bullet, deformerSource, false));
		// The bonus crosses the screen from the spawner and leaves it below.
		spawner.airEnemyPrefabs[1].gameObject.Anim(Make.Clip("BonusCross", 6, Vector3.zero, new Vector3(-150, -450, 0), new Vector3(100, -950, 0)));
		// Index 6 holds code 7 in every episode, and only in episode 4 does DeathSpawner get it.
		if (ep == 4) DeathSpawner(spawner.airEnemyPrefabs[6], bullet);
		spawner.groundEnemyPrefabs = new List<EnemyScript>();
		// There are seven ground slots, indexed by code minus one. Only codes 1, 3 and 7 get a
		// prefab and the rest stay null, so index 0 is the code 1 ground unit used by the
		// environment patches.
		for (int code = 1; code <= 7; code++) spawner.groundEnemyPrefabs.Add(code == 1 || code == 3 || code == 7 ? Enemy(code, bullet, deformerSource, true) : null);
		// The sea list stays empty in every episode.
		spawner.seaEnemyPrefabs = new List<EnemyScript>();
		spawner.Boss = Boss(ep, bullet, root.GetComponent<PlayerControlScript>());
		if (ep == 5) OtherBosses(spawner, bullet);

		GameObject background = Make.Obj("Background", null, 240, 400, typeof(ParallaxHandler), typeof(Renderer));
		spawner.ParallaxScript = background.GetComponent<ParallaxHandler>();
		EnvironmentControllerScript environment = Make.Obj("EnvironmentController", null, 0, 0, typeof(EnvironmentControllerScript)).GetComponent<EnvironmentControllerScript>();
		environment.EnemySpawner = spawner;
		// In episode 4 the environment still knows the spawner, but the spawner gets no
		// EnvironmentScript.
		if (ep != 4) spawner.EnvironmentScript = environment;
		EnemyScript groundUnit = spawner.groundEnemyPrefabs[0];
		// Eight patch prefabs are registered as EnvEpisode plus the name. Patch 1 asks for 5
		// patches and the rest for 2, which Environment turns into 5 and 4 layouts.
		foreach (string name in new[] { "1", "2", "4", "5", "3a", "3b", "3c", "3d" })
			Engine.RegisterResource("EnvEpisode" + name, Environment("EnvEpisode" + name, groundUnit, name == "1" ? 5 : 2));
		Scenery(ep, bullet);
	}

	/// <summary>
	/// Makes one child per x,y pair, named Point0, Point1 and so on and placed relative to the
	/// parent; an odd last value is ignored. TopToDown's four values give Point0 at (240, 900) and
	/// Point1 at (240, -100).
	/// </summary>
	static GameObject Path(string name, Transform parent, params float[] points)
	{
		GameObject path = Make.Obj(name, parent);
		for (int i = 0; i + 1 < points.Length; i += 2) Make.Obj("Point" + i / 2, path.transform, points[i], points[i + 1]);
		return path;
	}

	/// <summary>
	/// Places a copy of the enemy prefab, adds a Shoot! text child, and fills its private
	/// ArrowAndText and TutorialManager fields. Set returns the component, so the two calls chain.
	/// </summary>
	static GameObject Unit(EnemyScript enemy, TutorialScript tutorial, float x, float y)
	{
		GameObject unit = UnityEngine.Object.Instantiate(enemy.gameObject) as GameObject;
		unit.transform.position = new Vector3(x, y, 0);
		GameObject arrow = Make.Text("ArrowAndText", unit.transform, "Shoot!").gameObject;
		unit.GetComponent<EnemyScript>().Set("ArrowAndText", arrow).Set("TutorialManager", tutorial);
		return unit;
	}

	/// <summary>
	/// Every cannon fires at rate 1.5. Player cannons show the yellow bullet sprite and all others
	/// show the rocket.
	/// </summary>
	static Cannon Gun(string name, Transform parent, float x, float y, PlayerBullet bullet, bool byPlayer, float angle)
	{
		Cannon gun = Make.Obj(name, parent, x, y, typeof(Cannon)).GetComponent<Cannon>();
		gun.bulletPrefab = bullet;
		gun.isFiredByPlayer = byPlayer;
		gun.angleOfFire = angle;
		gun.rateOfFire = 1.5f;
		gun.bulletSprite = byPlayer ? Constant.BulletSprite.YellowBullet : Constant.BulletSprite.Rocket;
		return gun;
	}

	/// <summary>
	/// With no parent this makes a standalone prefab; otherwise it makes a child named Blast, which
	/// Enemy relies on being that enemy's first child.
	/// </summary>
	static tk2dSpriteAnimator Blast(Transform parent)
	{
		tk2dSpriteAnimator blast = (parent == null ? Engine.Prefab("Blast") : Make.Obj("Blast", parent)).Add<tk2dSpriteAnimator>();
		blast.gameObject.Add<tk2dSprite>();
		blast.gameObject.Add<Renderer>();
		// The clip has six frames, one per string, and only frames 2 and 6 carry an event name.
		blast.clips.Add(Clip("Blast", "", "DisbleRenderOfParent", "", "", "AnimationEnded"));
		return blast;
	}

	static tk2dSpriteAnimationClip Clip(string name, params string[] events)
	{
		// At 15 frames per second, the six-frame blast lasts 0.4 s.
		tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip { name = name, fps = 15 };
		clip.frames = Array.ConvertAll(events, e => new tk2dSpriteAnimationFrame { eventInfo = e });
		return clip;
	}

	// An enemy prefab for a type code: 2 bonus, 3 tracker, 8 deformer, 7 and 9 move on their own.
	static EnemyScript Enemy(int code, PlayerBullet bullet, GameObject deformerSource, bool ground)
	{
		// Code 8 returns before the ground flag is read, so ground and air deformers come out the
		// same.
		if (code == 8) return Deformer(bullet, deformerSource);
		GameObject go = Engine.Prefab((ground ? "Ground" : "Enemy") + code).Tagged("enemy");
		EnemyScript enemy = go.Add<EnemyScript>();
		// Health grows with the code: code 1 gets 15 and code 9 gets 55.
		enemy.BaseHealth = 10 + 5 * code;
		go.Add<tk2dSprite>().SetSprite("enemy" + code);
		go.Add<Renderer>();
		go.Box(60, 60, true);
		enemy.deathAnimation = Blast(go.transform);
		enemy.mCannon = ground && code == 7 ? ShellGun(go.transform) : Gun("Cannon", go.transform, 0, -30, bullet, false, 270);
		// Blast made child 0 and Gun made child 1 just above, so GetChild(1) reaches the cannon's
		// object. Adding a child before them would move this trigger elsewhere. Its times 2 and 1
		// repeat because loop is set.
		go.transform.GetChild(1).gameObject.Add<TimeTriggerController>().triggerTime = new float[] { 2, 1 };
		go.transform.GetChild(1).GetComponent<TimeTriggerController>().loop = true;
		if (code == 3)
		{
			// A tracker's cannon follows its target and turns through GunRotationScript.
			enemy.mCannon.mBulletPattern = Constant.Bullet_Pattern.FOLLOW;
			enemy.mCannon.gameObject.Add<GunRotationScript>();
			enemy.mCannon.gameObject.Add<EnemyLevelControllerForTracker>();
		}
		if (code == 2) go.Add<BonusEnemyScript>();
		// Only the air code 7 moves by SimpleMovementScript; the ground code 7 carries ShellGun in
		// place of a Gun.
		if (code == 7 && !ground) go.Add<SimpleMovementScript>();
		if (code == 9) go.Add<CircularMovementScript>();
		Arm(enemy, code, ground);
		return enemy;
	}

	/// <summary>
	/// The script type is found by name in assembly Game from ep + 5, so episode 1 uses Boss6Script
	/// and episode 5 uses Boss10Script. The sprite is boss plus ep, and the object starts inactive
	/// at (240, 640).
	/// </summary>
	static GameObject Boss(int ep, PlayerBullet bullet, PlayerControlScript root)
	{
		GameObject boss = Make.Obj("Boss", null, 240, 640).Inactive();
		BossScript bossScript = Tank(boss, Type.GetType("Boss" + (ep + 5) + "Script, Game"), "boss" + ep, bullet);
		bossScript.Root = root;
		if (ep == 4) Boss9Parts(bossScript, bullet);
		return boss;
	}

	// A background patch: four layouts or as many as it picks from, each with its ground spawn points.
	static GameObject Environment(string name, EnemyScript groundUnit, int patches)
	{
		GameObject patch = Engine.Prefab(name);
		EnvironmentItem item = patch.Add<EnvironmentItem>();
		item.envPatchesCount = patches;
		// There are always at least four layouts: 2 patches give 4 and 5 patches give 5.
		GameObject[] layouts = new GameObject[Math.Max(4, patches)];
		for (int i = 0; i < layouts.Length; i++)
		{
			// Each layout starts inactive and carries three SpawnPoint children at fixed offsets.
			layouts[i] = Make.Obj("Layout" + i, patch.transform).Inactive();
			Make.Obj("gun", layouts[i].transform, -150, 100).Tagged("SpawnPoint");
			Make.Obj("Cannon", layouts[i].transform, 150, 0).Tagged("SpawnPoint");
			Make.Obj("ground", layouts[i].transform, 0, -100).Tagged("SpawnPoint");
		}
		// Both fields are private, so Set fills them by reflection.
		item.Set("EnvironmentItemArray", layouts).Set("EnemyPrefab", groundUnit);
		return patch;
	}

	static GameObject LevelCompleteFail()
	{
		// One prefab serves both outcomes. The complete buttons, win panel and stars start active,
		// while the fail buttons, the rate-us buttons, the wait screen, the fail text and both
		// dialogs start inactive.
		GameObject screen = Engine.Prefab("LevelCompleteFail");
		LevelCompleteScript complete = screen.Add<LevelCompleteScript>();
		Make.Sprite("BGHeader", screen.transform, "Level-Complete");
		Make.Obj("ButtonsLevelComplete", screen.transform);
		Make.Obj("ButtonsLevelFail", screen.transform).Inactive();
		GameObject rateUs = Make.Obj("ButtonsRateUs", screen.transform).Inactive();
		Make.Sprite("BtnRateUs", rateUs.transform, "rate-us").gameObject.Add<tk2dButton>();
		Make.Sprite("BtnFacebook", rateUs.transform, "facebook").gameObject.Add<tk2dButton>();
		GameObject wait = Make.Obj("BGWait", screen.transform).Inactive();
		complete.WinTextPanel = Make.Obj("WinTextPanel", screen.transform);
		// The five score texts start empty under WinTextPanel.
		foreach (string value in new[] { "BossScoreValue", "HealthValue", "EnemyKilledValue", "TotalValue", "CashWonValue" })
			Make.Text(value, complete.WinTextPanel.transform);
		complete.FailText = Make.Text("FailText", screen.transform, "Level failed").gameObject.Inactive();
		complete.StarsPanel = Make.Obj("StarsPanel", screen.transform);
		for (int i = 1; i <= 3; i++) Make.Sprite("Star" + i, complete.StarsPanel.transform, "medal-empty");
		complete.CompleteDialog = Make.Obj("CompleteDialog", screen.transform).Inactive();
		complete.ContinueDialog = Make.Obj("ContinueDialog", screen.transform).Inactive();
		complete.TimerText = Make.Text("TimerText", complete.ContinueDialog.transform);
		LevelCompleteStoreScript store = Make.Obj("LevelCompleteStore", screen.transform, 0, 0, typeof(LevelCompleteStoreScript)).GetComponent<LevelCompleteStoreScript>();
		// The store's BGWait is the same object as the screen's wait panel made above.
		store.BGWait = wait;
		store.WeaponView = Make.Obj("WeaponView", store.transform);
		foreach (string text in new[] { "CashText", "WeaponText", "WeaponDetails" }) Make.Text(text, store.WeaponView.transform);
		Make.Sprite("CashIcon", store.WeaponView.transform, "cash");
		Make.Sprite("WeaponImg", store.WeaponView.transform, "weapon");
		return screen;
	}
}
