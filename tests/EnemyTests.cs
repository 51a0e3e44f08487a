/*
 * Builds an episode's battle scene through the game's private Scenes.Battle, holds the scene's
 * EnemyContaierHandler and moves the player aside, then spawns chosen enemies by prefab code and
 * checks what they do over time. Battle returns the held spawner, Spawn asks it for one enemy that
 * stays where it is put, and Shots collects the enemy bullets and shells that are live root
 * objects. Each test reads positions, children or bullets after Engine.Run, and most end on
 * Engine.Exceptions being empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Enemy prefabs as the host builds them, spawned by the episode's own spawner with its waves held.
public class EnemyTests : GameTest
{
	/// <summary>
	/// The same reset as in the combat scenes: the cached static sound manager is cleared and a new
	/// SoundManager with thirteen sources is built.
	/// </summary>
	public EnemyTests()
	{
		Constant.isMusicEnabled = true;
		typeof(Constant).GetField("soundManager", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		GameObject sound = Make.Obj("SoundManager").Tagged("SoundManager");
		sound.Add<SoundManagerScript>().sounds = Enumerable.Range(0, 13).Select(i => sound.Add<AudioSource>()).ToArray();
	}

	// The episode's scene; the player stands aside, out of the enemies' way.
	static EnemyContaierHandler Battle(int ep)
	{
		Constant.CURRENT_EP = ep;
		// Scenes.Battle is private and static, so it is reached by reflection inside Engine.Build.
		Engine.Build(() => typeof(Scenes).GetMethod("Battle", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { ep }));
		// Disabled right after the build, so the spawner plays none of its own waves and only the
		// enemies a test spawns are in play.
		Make.Find("EnemySpawner").GetComponent<EnemyContaierHandler>().enabled = false;
		// At x 440 the player is clear of x 240, where the spawner stands.
		Make.Find("Player").transform.position = new Vector3(440, 150, 0);
		Engine.Frame();
		return Make.Find("EnemySpawner").GetComponent<EnemyContaierHandler>();
	}

	static GameObject Spawn(EnemyContaierHandler spawner, int code, Constant.EnemyType type, bool ground = false)
	{
		// NoMovement keeps each enemy where it is spawned; ground selects the GROUND location,
		// otherwise AIR.
		return spawner.spawnEnemy(new EnemyDefinition { PrefabId = code, type = type, location = ground ? Constant.EnemyLocation.GROUND : Constant.EnemyLocation.AIR, moveType = Constant.EnemyMovePattern.NoMovement });
	}

	static PlayerBullet[] Shots(string name)
	{
		// Only active root objects whose bullet is not a player's count; every object with that
		// name must carry a PlayerBullet, or the filter throws.
		return Engine.Roots().Where(go => go.name == name && go.activeSelf && !go.GetComponent<PlayerBullet>().isPlayerBullet).Select(go => go.GetComponent<PlayerBullet>()).ToArray();
	}

	[Fact]
	public void DeformerSplitsIntoPartsThatRoamAndFireTheSpiral()
	{
		EnemyContaierHandler spawner = Battle(1);
		// Prefab code 8 in episode 1: after 5.1 s the Deformer itself is destroyed and two
		// EnemyScript parts sit under the spawner; the first must move within half a second, and
		// each must fire the SPIRAL pattern.
		GameObject deformer = Spawn(spawner, 8, Constant.EnemyType.Deformer);
		Engine.Run(5.1f);
		Assert.True(deformer == null);
		EnemyScript[] parts = spawner.GetComponentsInChildren<EnemyScript>();
		Assert.Equal(2, parts.Length);
		Vector3 at = parts[0].transform.position;
		Engine.Run(0.5f);
		Assert.NotEqual(at, parts[0].transform.position);
		Assert.All(parts, p => Assert.Equal(Constant.Bullet_Pattern.SPIRAL, p.mCannon.mBulletPattern));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void DeathSpawnerItemsSpreadFadeFireAndGo()
	{
		GameObject enemy = Spawn(Battle(4), 7, Constant.EnemyType.Spawner);
		// The items are gathered with true, inactive ones included, before onCollideWithPlayer
		// sets off the death that sends them out.
		Ep9DeathSpawnedItemContoller[] items = enemy.GetComponentsInChildren<Ep9DeathSpawnedItemContoller>(true);
		Engine.Frame();
		enemy.GetComponent<EnemyScript>().onCollideWithPlayer();
		Engine.Run(1.2f);
		// After 1.2 s each item must be 90 to 111 from its parentPosition and partly faded; 2.3 s
		// later all are destroyed and at least four enemy bullets are out.
		Assert.All(items, i => Assert.InRange(Vector3.Distance(i.transform.position, i.parentPosition), 90, 111));
		Assert.All(items, i => Assert.True(i.GetComponent<tk2dSprite>().color.a < 1));
		Engine.Run(2.3f);
		Assert.All(items, i => Assert.True(i == null));
		Assert.True(Shots("Bullet(Clone)").Length >= 4);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ClusterShotBurstsIntoShells()
	{
		Spawn(Battle(1), 5, Constant.EnemyType.Teleporter);
		// No shell by 2.4 s and six by 2.6 s, so the cluster bursts in that window and is inactive
		// afterwards.
		Engine.Run(2.4f);
		Assert.Empty(Shots("Shell(Clone)"));
		Engine.Run(0.2f);
		Assert.Equal(6, Shots("Shell(Clone)").Length);
		Assert.False(Make.Find("Cluster(Clone)").activeSelf);
	}

	[Fact]
	public void HitShowsItsAnimationThenGoes()
	{
		GameObject enemy = Spawn(Battle(1), 1, Constant.EnemyType.Simple);
		// Moved straight above the player at (440, 150); the loop waits up to 60 frames for a
		// HitAnimation, which must be gone 0.3 s after it appears.
		enemy.transform.position = new Vector3(440, 400, 0);
		GameObject hit = null;
		for (int i = 0; i < 60 && hit == null; i++)
		{
			Engine.Frame();
			hit = Make.Find("HitAnimation(Clone)");
		}
		Assert.NotNull(hit);
		Engine.Run(0.3f);
		Assert.True(hit == null);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void GroundGunsTurnToThePlayerAndFireShells()
	{
		EnemyContaierHandler spawner = Battle(3);
		GameObject turret = Spawn(spawner, 1, Constant.EnemyType.Simple, true);
		GameObject gun = Spawn(spawner, 7, Constant.EnemyType.Spawner, true);
		turret.transform.position = gun.transform.position = new Vector3(240, 600, 0);
		Engine.Run(1.6f);
		// The turret's gun, 30 below it when built, now stands between it and the player.
		Vector3 player = Make.Find("Player").transform.position;
		// From (240, 600) the player at (440, 150) is about 492.4 away, so the gun must be about
		// 462.4 away, the two matching when rounded to one decimal place.
		Assert.Equal(Vector3.Distance(turret.transform.position, player) - 30, Vector3.Distance(turret.transform.GetChild(1).position, player), 1);
		// Single throws unless exactly one shell is out; it must deal 10 and have a positive
		// SpeedX, since the player stands at the larger x.
		PlayerBullet shell = Shots("Shell(Clone)").Single();
		Assert.Equal(10, shell.DAMAGE);
		Assert.True(shell.SpeedX > 0);
	}

	// A patch layout with a point for each queued ground enemy places them all.
	[Fact]
	public void APatchLayoutPlacesEveryQueuedGroundEnemy()
	{
		EnemyContaierHandler spawner = Battle(3);
		// A fresh queue holds just codes 1 and 7 and two points are offered; SpawnGroundUnits for
		// LAND must empty the queue and leave each point exactly one child.
		spawner.groundEnemies = new Queue<EnemyDefinition>();
		foreach (int code in new[] { 1, 7 })
			spawner.groundEnemies.Enqueue(new EnemyDefinition { PrefabId = code, type = Constant.EnemyType.Simple, location = Constant.EnemyLocation.GROUND, moveType = Constant.EnemyMovePattern.NoMovement });
		List<GameObject> points = new List<GameObject> { Make.Obj("gun"), Make.Obj("ground") };
		Make.Find("EnvironmentController").GetComponent<EnvironmentControllerScript>().SpawnGroundUnits(Constant.Theater.LAND, points);
		Assert.Empty(spawner.groundEnemies);
		Assert.All(points, p => Assert.Equal(1, p.transform.childCount));
	}

	// A cell's side offset sets the enemy that far from the spawner, in both spawners.
	[Fact]
	public void ASideOffsetSetsTheEnemyBesideTheSpawner()
	{
		EnemyContaierHandler spawner = Battle(1);
		EnemyContaierHandlerNew other = Make.Obj("EnemySpawnerNew", null, 240, 850, typeof(EnemyContaierHandlerNew)).GetComponent<EnemyContaierHandlerNew>();
		other.airEnemyPrefabs = spawner.airEnemyPrefabs;
		// positionOffset 100 from a spawner at (240, 850) gives (240, 950, 0): the offset is added
		// to y and x is unchanged, and the second spawner, at the same spot with the same air
		// prefabs, must agree.
		EnemyDefinition cell = new EnemyDefinition { PrefabId = 1, type = Constant.EnemyType.Simple, location = Constant.EnemyLocation.AIR, moveType = Constant.EnemyMovePattern.NoMovement, positionOffset = 100 };
		Assert.Equal(new Vector3(240, 950, 0), spawner.spawnEnemy(cell).transform.position);
		Assert.Equal(new Vector3(240, 950, 0), other.spawnEnemy(cell).transform.position);
	}

	// A carrier lets its enemies out on the clip of its side.
	[Theory]
	[InlineData(true, "CarrierAnimRight")]
	[InlineData(false, "CarrierAnim")]
	public void ACarrierLetsItsEnemiesOutOnTheClipOfItsSide(bool right, string clip)
	{
		GameObject prefab = Engine.Prefab("CarrierEnemy");
		prefab.Box(60, 60);
		prefab.Add<Renderer>();
		// Two-frame clips, one for each side; with ANIM_SPEED 2, after 6.1 s a released enemy's
		// clip for the chosen side must run at speed 2.
		prefab.Anim(Make.Clip("CarrierAnim", 2), Make.Clip("CarrierAnimRight", 2));
		EnemyScript enemy = prefab.Add<EnemyScript>();
		enemy.deathAnimation = Make.Obj("Blast", prefab.transform, 0, 0, typeof(tk2dSprite), typeof(tk2dSpriteAnimator)).GetComponent<tk2dSpriteAnimator>();
		CarrierSpawnerScript carrier = Make.Obj("Carrier", null, 240, 600, typeof(CarrierSpawnerScript)).GetComponent<CarrierSpawnerScript>();
		carrier.airEnemyPrefabs = enemy;
		carrier.ANIM_SPEED = 2;
		carrier.setsSawnFromRight(right);
		Engine.Run(6.1f);
		Assert.Equal(2, Make.Find("CarrierEnemy(Clone)").animation[clip].speed);
		Assert.Empty(Engine.Exceptions);
	}

	// Guns that turn to the player start without one: he is gone while they come in.
	[Fact]
	public void FollowingGunsStartWithNoPlayer()
	{
		EnemyContaierHandler spawner = Battle(3);
		// The player is deactivated before any gun appears; after half a second no exception may
		// come from a method of the three turning-gun types.
		Make.Find("Player").SetActive(false);
		Spawn(spawner, 3, Constant.EnemyType.Simple);
		Spawn(spawner, 1, Constant.EnemyType.Simple, true);
		Spawn(spawner, 7, Constant.EnemyType.Spawner, true);
		Engine.Run(0.5f);
		Type[] guns = { typeof(GunRotationScript), typeof(GunRotationScriptPrefabCannon), typeof(EnemyRotateFollow) };
		Assert.DoesNotContain(Engine.Exceptions, e => guns.Contains(e.TargetSite.DeclaringType));
	}

	// The tutorial's bonus text rides each pickup, also once the player has taken the one it rode.
	[Fact]
	public void TutorialBonusTextRidesTheNextPickUp()
	{
		// Episode 0 goes straight to Battle, without setting CURRENT_EP or holding the spawner.
		Engine.Build(() => typeof(Scenes).GetMethod("Battle", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { 0 }));
		Make.Find("Player").transform.position = new Vector3(440, 150, 0);
		Engine.Frame();
		Make.Find("PickUpManager").GetComponent<PickUpManager>().showPickUp();
		// Taken, as Apache takes a pickup.
		GameObject first = Make.Find("BonusText").transform.parent.gameObject;
		// BonusText's parent is the pickup it rides, so deactivating it removes that pickup before
		// the next ones come.
		first.SetActive(false);
		Engine.Run(5.1f);
		// The tutorial flag is static and is reset before the assertions, so a failing one still
		// leaves it off for later tests.
		Constant.IS_TUTORIAL_ACTIVE = false;
		Assert.Empty(Engine.Exceptions);
		Assert.True(Make.Find("BonusText").activeInHierarchy);
	}
}
