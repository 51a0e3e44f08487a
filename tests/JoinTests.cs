/*
 * These tests build small scenes with the host's Engine and Make helpers, advance frames, and
 * check how game parts start or read one another: level buttons asking for scenes, the secondary
 * cannon killing an enemy, a boss path turning cannons on, a Boss9 part falling and freeing its
 * enemy, and the L-shape mapping of enemy cells. The constructor resets shared static state before
 * every test and adds a tagged sound manager. BulletPrefab and Gun build the bullet prefab and
 * cannons that several tests share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Parts of the game that start or read one another.
public class JoinTests : GameTest
{
	/// <summary>
	/// Every scene name the game asks to load is added here instead of being loaded, so tests can
	/// assert which scenes were requested and in what order.
	/// </summary>
	readonly List<string> loaded = new List<string>();

	public JoinTests()
	{
		Engine.SceneLoader = loaded.Add;
		Constant.EnemyDeathCount = 0;
		Constant.isMusicEnabled = true;
		// Nulls the private static onPartDestroyedEvent by reflection, because a static event
		// keeps the handlers that objects from an earlier test subscribed.
		typeof(TankPartCollision).GetField("onPartDestroyedEvent", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		GameObject sound = Make.Obj("SoundManager").Tagged(Constant.TAG_SOUNDMANAGER);
		// The sounds array gets 13 entries, all AudioSources on the same tagged object.
		sound.Add<SoundManagerScript>().sounds = Enumerable.Range(0, 13).Select(i => sound.Add<AudioSource>()).ToArray();
	}

	static PlayerBullet BulletPrefab()
	{
		// The prefab bullet gets a sprite and a 12 by 24 box, and every cannon the tests build
		// fires it.
		PlayerBullet bullet = Engine.Prefab("Bullet").Add<PlayerBullet>();
		bullet.gameObject.Add<tk2dSprite>();
		bullet.gameObject.Box(12, 24, true);
		return bullet;
	}

	static Cannon Gun(string name, Transform parent, PlayerBullet bullet)
	{
		// The cannon sits at its parent's local origin, named so that code looking it up by name
		// finds it.
		Cannon gun = Make.Obj(name, parent, 0, 0, typeof(Cannon)).GetComponent<Cannon>();
		gun.bulletPrefab = bullet;
		return gun;
	}

	// The menu's level panel of episode 1 after a first run, pressed on the given button.
	void PressLevel(string button)
	{
		// Declared outside the lambda because Engine.Build runs it, and the panel is needed after
		// the build.
		GameObject panel = null;
		Engine.Build(() =>
		{
			panel = Make.Obj("LevelPanel", null, 0, 0, typeof(PlayScreen));
			for (int level = 1; level <= Constant.LEVEL_PER_EPISODE; level++)
				Make.Obj(level.ToString(), panel.transform, 0, 0, typeof(LevelButtonScript)).GetComponent<LevelButtonScript>().PlayView = panel.GetComponent<PlayScreen>();
		});
		// One frame lets the buttons start before one is pressed, and the frame after the press
		// lets the press take effect.
		Engine.Frame();
		panel.transform.FindChild(button).GetComponent<LevelButtonScript>().onLevelButtonPressed();
		Engine.Frame();
	}

	[Fact]
	public void LevelButtonOpensOnlyAfterTheLevelBefore()
	{
		// Only level 1 of episode 1 is saved as complete, so level 3 stays locked and asks for no
		// scene, while level 2 opens and sets CURRENT_LVL.
		PreferenceManager.SaveLevelComplete(1, 1, 2);
		PressLevel("3");
		Assert.Empty(loaded);
		PressLevel("2");
		Assert.Equal(new[] { "IntroScene" }, loaded);
		Assert.Equal(2, Constant.CURRENT_LVL);
	}

	[Fact]
	public void FirstPlayGoesThroughTheIntro()
	{
		// Before the tutorial is marked played, level 1 goes to IntroScene; after it is marked,
		// the same button goes to IntermediateScene.
		PressLevel("1");
		PreferenceManager.setTutorialPlayed();
		PressLevel("1");
		Assert.Equal(new[] { "IntroScene", "IntermediateScene" }, loaded);
	}

	// The player with the secondary cannon that fires the selected weapon.
	static CannonSecondryEmo SecondaryCannon()
	{
		GameObject player = Make.Obj("Player", null, 240, 150, typeof(PlayerEntity));
		CannonSecondryEmo emo = Make.Obj("SecondaryCannon", player.transform, 0, 0, typeof(CannonSecondryEmo)).GetComponent<CannonSecondryEmo>();
		emo.leftCannon = Make.Obj("LeftCannon", emo.transform, -25, 0);
		emo.RightCannon = Make.Obj("RightCannon", emo.transform, 25, 0);
		// The factory is tagged so it can be found by tag; it holds the emo prefab and five 0.5 s
		// clips.
		BulletFactory factory = Make.Obj("BulletFactory", null, 0, 0, typeof(BulletFactory)).Tagged(Constant.TAGS.BULLET_FACTORY).GetComponent<BulletFactory>();
		factory.secondryEmo = Engine.Prefab("SecondryEmo").Add<SecondryEmo>();
		factory.secondryEmo.gameObject.Add<tk2dSprite>();
		factory.secondryEmo.gameObject.Anim();
		factory.secondryEmo.gameObject.Box(12, 24, true);
		factory.mAnimationsList = Enumerable.Range(0, 5).Select(i => Make.Clip("Emo" + i, 0.5f)).ToArray();
		return emo;
	}

	[Fact]
	public void SelectedWeaponShotsKillAnEnemy()
	{
		// RocketII is selected before the build so the cannon fires that weapon from its first
		// frame.
		PreferenceManager.SetSelectedWeapon((int)Constant.SecondaryWeapon.RocketII);
		EnemyScript enemy = null;
		Engine.Build(() =>
		{
			SecondaryCannon();
			// 20 + 24.6 health: two shots of the data's damage 10 a volley would take three volleys.
			enemy = Make.Obj("Enemy", null, 240, 150, typeof(EnemyScript)).GetComponent<EnemyScript>();
			enemy.BaseHealth = 20;
			enemy.gameObject.Box(60, 60);
		});
		Engine.Run(1.1f);
		Assert.Empty(Engine.Exceptions);
		Assert.Equal(1, Constant.EnemyDeathCount);
		// Unity's == reports a destroyed object as null, so this passes only once the enemy has
		// been destroyed.
		Assert.True(enemy == null);
	}

	// Triggered again while on, the secondary cannon keeps to one volley each 0.1 s from 1 s on.
	[Fact]
	public void SecondaryCannonTriggeredAgainKeepsItsRate()
	{
		PreferenceManager.SetSelectedWeapon((int)Constant.SecondaryWeapon.RocketII);
		CannonSecondryEmo emo = null;
		Engine.Build(() => emo = SecondaryCannon());
		// One frame runs the components' start before triggerOn, and the test's own comment gives
		// the rate expected after 1 s.
		Engine.Frame();
		emo.triggerOn();
		Engine.Run(1.95f);
		// Volleys from 1 s to 1.95 s: at most ten, fewer as the 0.1 s fall on the frames.
		Assert.InRange(emo.leftCannon.transform.childCount, 8, 10);
	}

	[Fact]
	public void BossPathStartsAVolley()
	{
		PlayerBullet bullet = BulletPrefab();
		// Each name is passed with its gun to BossScript.Set, so the boss gets its cannons by
		// these names; guns[0] is the barrel.
		string[] names = { "Barrel", "BackLeft", "BackRight", "MidLeft", "MidRight", "FrontLeft", "FrontRight", "FrontMidLeft", "FrontMidRight" };
		List<Cannon> guns = new List<Cannon>();
		Engine.Build(() =>
		{
			// Two points, A and B, make the path that RandomMovement loops over with a time of 0.2
			// s.
			GameObject path = Make.Obj("BossSource");
			Make.Obj("A", path.transform, 200, 600);
			Make.Obj("B", path.transform, 280, 600);
			GameObject boss = Make.Obj("Boss", null, 240, 640, typeof(BossScript));
			boss.Box(300, 160, true);
			foreach (string name in names)
				guns.Add(Gun(name, boss.transform, bullet));
			foreach (Cannon gun in guns)
				boss.GetComponent<BossScript>().Set(gun.name, gun);
			RandomMovement move = boss.Add<RandomMovement>();
			move.source = path;
			move.loop = true;
			move.time = 0.2f;
		});
		// Points 1 to 7 step through the phases, the last one turning the barrel off; point 8 fires everything.
		Engine.Run(1.5f);
		// At 1.5 s the barrel is off; 0.2 s later every gun must be on.
		Assert.False(guns[0].isTriggerOn);
		Engine.Run(0.2f);
		Assert.Empty(Engine.Exceptions);
		Assert.All(guns, gun => Assert.True(gun.isTriggerOn));
	}

	[Fact]
	public void Boss9PartFallsWithItsHookAndLetsItsEnemyGo()
	{
		PlayerBullet bullet = BulletPrefab();
		Boss9Script boss = null;
		Boss9EnemyController enemy = null;
		tk2dSprite partSprite = null;
		Engine.Build(() =>
		{
			boss = Make.Obj("Boss", null, 240, 640, typeof(Boss9Script)).GetComponent<Boss9Script>();
			boss.gameObject.Box(300, 160, true);
			Gun("Barrel", boss.transform, bullet);
			// Three guns: the boss is not beaten when its part falls.
			GameObject part = Gun("Part", boss.transform, bullet).gameObject;
			// The part's world height is 640 - 60 = 580, under the boss, with an 80 by 10 box.
			part.transform.localPosition = new Vector3(0, -60, 0);
			part.Add<TankPartCollision>();
			part.Add<Boss9PartDestructionhandler>();
			part.Box(80, 10);
			partSprite = part.Add<tk2dSprite>();
			partSprite.SetSprite("wing");
			part.GetComponent<Boss9PartDestructionhandler>().spritesToSetAsDestroyed = new[] { partSprite };
			// The enemy is a child of the part and carries its own cannon and a
			// Boss9CannonLocation child.
			enemy = Make.Obj("Enemy", part.transform, 0, 0, typeof(EnemyScript), typeof(Boss9EnemyController)).GetComponent<Boss9EnemyController>();
			enemy.gameObject.Box(40, 40);
			enemy.bulletToFire = bullet;
			enemy.movSource = Make.Obj("Path");
			Make.Obj("P", enemy.movSource.transform, 240, 400);
			Make.Obj("Boss9CannonLocation", enemy.transform);
			Gun("Cannon", enemy.transform, bullet);
		});
		Engine.Frame();
		boss.startBoss(true, 10, 0);
		Engine.Frame();
		// One frame after the boss starts, exactly one bullet is under the enemy.
		Assert.Single(enemy.GetComponentsInChildren<PlayerBullet>());

		// The shot spawns at (240, 580), the part's position, and its 10000 damage is far above
		// any health set in this test.
		PlayerBullet shot = ObjectPool.Spawn(bullet, new Vector3(240, 580, 0));
		shot.isPlayerBullet = true;
		shot.DAMAGE = 10000;
		Engine.Run(1.2f);
		Assert.Empty(Engine.Exceptions);
		// The part's sprite changes from "wing" to "wingDes", the enemy is detached from the part,
		// and a RandomMovement is on it.
		Assert.Equal("wingDes", partSprite.CurrentSprite.name);
		Assert.Null(enemy.transform.parent);
		Assert.NotNull(enemy.GetComponent<RandomMovement>());
	}

	[Fact]
	public void LShapeCellMapsRToRight()
	{
		foreach (Type handler in new[] { typeof(EnemyContaierHandler), typeof(EnemyContaierHandlerNew) })
		{
			// The private createEnemyDefinition is called by reflection on both handler classes:
			// cell "2L" must give LShapeLeft and "2R" LShapeRight.
			MethodInfo create = handler.GetMethod("createEnemyDefinition", BindingFlags.Instance | BindingFlags.NonPublic);
			object instance = Activator.CreateInstance(handler);
			Assert.Equal(Constant.EnemyMovePattern.LShapeLeft, ((EnemyDefinition)create.Invoke(instance, new object[] { 1, "2L", "L" })).moveType);
			Assert.Equal(Constant.EnemyMovePattern.LShapeRight, ((EnemyDefinition)create.Invoke(instance, new object[] { 1, "2R", "L" })).moveType);
		}
	}
}
