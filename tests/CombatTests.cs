/*
 * Builds game scenes from the project's scripts on the stub engine, steps them frame by frame and
 * checks kills, damage, pool reuse, the level-complete screen and the order of waves. The abstract
 * Scene clears static state that Constant and TankPartCollision keep between tests, makes the
 * sound manager, the Flurry object and a pooled bullet prefab, and offers builders for enemies,
 * player, HUD, boss and a wave run. Plays and Rules inherit it, and xUnit constructs the class
 * anew for each test, so every test starts from that setup. Scenes are made inside Engine.Build
 * and advanced with Engine.Frame or Engine.Run.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// Fights through the game's own scripts: shots, hits, bombs, shields, a boss and a level's waves.
public static class CombatTests
{
	/// <summary>
	/// Each builder makes new objects, so a test calls only the ones it needs.
	/// </summary>
	public abstract class Scene : GameTest
	{
		protected readonly PlayerBullet bulletPrefab;

		protected Scene()
		{
			// These counters and flags are static, so without a reset one test's kills would show
			// up in the next test's counts.
			Constant.EnemyDeathCount = 0;
			Constant.GroundEnemyCount = 0;
			Constant.isMusicEnabled = true;
			// Private static fields are cleared by reflection: the cached sound manager and the
			// handlers of the static part-destroyed event would otherwise outlive the test that
			// set them.
			typeof(Constant).GetField("soundManager", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			typeof(TankPartCollision).GetField("onPartDestroyedEvent", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			GameObject sound = Make.Obj("SoundManager").Tagged("SoundManager");
			sound.Add<SoundManagerScript>().sounds = Enumerable.Range(0, 13).Select(i => sound.Add<AudioSource>()).ToArray();
			Make.Obj("Flurry", null, 0, 0, typeof(FlurryManager)).Tagged("Flurry");
			// One bullet prefab serves both sides: Shot picks the side for each bullet, and Boss
			// hands the same prefab to every cannon.
			bulletPrefab = Engine.Prefab("Bullet").Add<PlayerBullet>();
			bulletPrefab.gameObject.Box(12, 24, true);
			// Created once per test, so every Shot and every cannon draws from the same pool.
			ObjectPool.CreatePool(bulletPrefab);
		}

		/// <summary>
		/// Spawns a pooled bullet right on the target's position, so the hit lands within the next
		/// frame with no flight; byPlayer false makes it an enemy shot, the kind the tests below
		/// fire at the player.
		/// </summary>
		protected PlayerBullet Shot(bool byPlayer, float damage, Vector3 at)
		{
			PlayerBullet bullet = ObjectPool.Spawn(bulletPrefab, at);
			bullet.isPlayerBullet = byPlayer;
			bullet.DAMAGE = damage;
			return bullet;
		}

		// Back in its pool: inactive, not destroyed.
		protected static bool Recycled(Component c)
		{
			// A null component gives false rather than throwing.
			return c != null && !c.gameObject.activeSelf;
		}

		/// <summary>
		/// Every blast clip has four frames at 15 fps: the stub animator raises
		/// AnimationEventTriggered for DisbleRenderOfParent on frame 1 and for AnimationEnded on
		/// frame 3, which is reached once clipTime * 15 reaches 3, 0.2 s after Play, so a blast
		/// finishes well within Engine.Run(1).
		/// </summary>
		static tk2dSpriteAnimator Blast(GameObject go)
		{
			tk2dSpriteAnimator blast = go.Add<tk2dSpriteAnimator>();
			blast.clips.Add(new tk2dSpriteAnimationClip { name = "Blast", fps = 15,
				frames = new[] { "", "DisbleRenderOfParent", "", "AnimationEnded" }.Select(e => new tk2dSpriteAnimationFrame { eventInfo = e }).ToArray() });
			return blast;
		}

		/// <summary>
		/// Builds a new prefab on every call; health defaults to 10, so the 1000-damage shots below
		/// kill in one hit and a 1-damage shot does not.
		/// </summary>
		protected static EnemyScript EnemyPrefab(float health = 10)
		{
			GameObject go = Engine.Prefab("Enemy").Tagged("enemy");
			go.Box(60, 60);
			go.Add<Renderer>();
			EnemyScript enemy = go.Add<EnemyScript>();
			enemy.BaseHealth = health;
			enemy.deathAnimation = Blast(Make.Obj("Blast", go.transform));
			return enemy;
		}

		protected static EnemyScript Enemy(float x, float y, float health = 10)
		{
			// A new prefab and a new pool for every enemy, so two enemies in one test never share
			// a pool.
			EnemyScript prefab = EnemyPrefab(health);
			ObjectPool.CreatePool(prefab);
			return ObjectPool.Spawn(prefab, new Vector3(x, y, 0));
		}

		// "Root" with the LevelCompleteFail prefab and the children LevelCompleteScript looks up.
		protected static PlayerControlScript Root()
		{
			GameObject screen = Engine.Prefab("LevelCompleteFail");
			LevelCompleteScript complete = screen.Add<LevelCompleteScript>();
			Make.Sprite("BGHeader", screen.transform, "Level-Complete");
			foreach (string name in new[] { "ButtonsLevelComplete", "ButtonsLevelFail", "ButtonsRateUs" }) Make.Obj(name, screen.transform);
			complete.WinTextPanel = Make.Obj("WinTextPanel", screen.transform);
			foreach (string name in new[] { "BossScoreValue", "HealthValue", "EnemyKilledValue", "TotalValue", "CashWonValue" })
				Make.Text(name, complete.WinTextPanel.transform);
			// FailText and both dialogs start inactive, so a test can tell a fail screen from a
			// complete screen by which of them becomes active.
			complete.FailText = Make.Obj("FailText", screen.transform).Inactive();
			complete.StarsPanel = Make.Obj("StarsPanel", screen.transform);
			for (int i = 1; i <= 3; i++) Make.Sprite("Star" + i, complete.StarsPanel.transform, "medal-empty");
			complete.CompleteDialog = Make.Obj("CompleteDialog", screen.transform).Inactive();
			complete.ContinueDialog = Make.Obj("ContinueDialog", screen.transform).Inactive();
			complete.TimerText = Make.Text("TimerText", complete.ContinueDialog.transform);
			// The screen reaches Root only through LevelCompleteFail; the tests later look for
			// LevelCompleteScript among Root's children.
			PlayerControlScript root = Make.Obj("Root", null, 0, 0, typeof(PlayerControlScript)).GetComponent<PlayerControlScript>();
			root.LevelCompleteFail = screen;
			return root;
		}

		protected static PlayerCollisionScript Player()
		{
			// The player stands at (240, 150), below the enemies the tests place between y 400 and
			// 700.
			GameObject go = Make.Obj("Player", null, 240, 150, typeof(PlayerEntity), typeof(PlayerCollisionScript)).Tagged("Player");
			go.Box(60, 60, true);
			Make.Obj("Bomb", go.transform, 0, 0, typeof(Bomb));
			PlayerBomb bomb = Engine.Prefab("PlayerBomb").Add<PlayerBomb>();
			bomb.gameObject.Add<tk2dSprite>();
			bomb.gameObject.Box(120, 120, true);
			bomb.tag = "Bomb";
			// PlayerEntity gets the PlayerBomb prefab with its 120 by 120 box and Bomb tag, not
			// the child object named Bomb.
			go.GetComponent<PlayerEntity>().bombPrefab = bomb;
			return go.GetComponent<PlayerCollisionScript>();
		}

		protected static HUDHandler Hud(PlayerCollisionScript player)
		{
			HUDHandler hud = Make.Obj("HUD", null, 0, 0, typeof(HUDHandler)).GetComponent<HUDHandler>();
			hud.player = player;
			hud.healthBar = Make.Obj("HealthBar", hud.transform);
			hud.sheildBar = Make.Obj("SheildBar", hud.transform);
			hud.sheildCount = Make.Text("SheildCount", hud.transform);
			hud.bombCount = Make.Text("BombCount", hud.transform);
			// The HUD gets the player's PlayerEntity set under the name Player, besides the
			// PlayerCollisionScript held in player.
			hud.Set("Player", player.GetComponent<PlayerEntity>());
			return hud;
		}

		// Episode 1's boss, inactive until started: its nine cannons in a row, all but the Barrel parts that bullets wear down.
		protected BossScript Boss(PlayerControlScript root)
		{
			// Built inactive, so none of its scripts run until StartBoss activates it.
			GameObject go = Make.Obj("Boss", null, 240, 600).Inactive();
			BossScript boss = go.Add<Boss6Script>();
			go.Box(20, 20, true);
			boss.Root = root;
			// The boss's blast is a prefab of its own, not a child of the boss.
			boss.blastAnimation = Blast(Engine.Prefab("Blast"));
			string[] names = { "Barrel", "BackLeft", "BackRight", "MidLeft", "MidRight", "FrontLeft", "FrontRight", "FrontMidLeft", "FrontMidRight" };
			for (int i = 0; i < names.Length; i++)
			{
				// x = 50 * i - 200 sets the nine cannons 50 apart, from Barrel at -200 to
				// FrontMidRight at 200, so the 30 by 30 boxes of neighbouring parts never overlap
				// and a shot placed by At touches just one part.
				Cannon gun = Make.Obj(names[i], go.transform, 50 * i - 200, 0, typeof(Cannon)).GetComponent<Cannon>();
				gun.bulletPrefab = bulletPrefab;
				boss.Set(names[i], gun);
				if (i == 0) continue;
				gun.gameObject.Box(30, 30);
				gun.gameObject.Add<TankPartCollision>();
			}
			return boss;
		}

		// As EnemyContaierHandler brings the boss in after the last wave.
		protected static void StartBoss(BossScript boss)
		{
			boss.gameObject.SetActive(true);
			boss.startBoss(true, 1, 0);
		}

		protected static Vector3 At(BossScript boss, string part)
		{
			// Turns a part's place under the boss into a world point; an unknown part name makes
			// Find return null and this line throw.
			return boss.transform.Find(part).position;
		}

		// The level's table through a spawner of the given type until it brings in episode 1's boss:
		// the path each spawn is given (C TopToDown, L TopToDownLeft, R TopToDownRight, D DiagonalLeft).
		protected string Waves(System.Type handler, out BossScript boss)
		{
			// Spawner and boss are made inside Engine.Build, so they are kept in locals the lambda
			// captures and read after it returns.
			MonoBehaviour spawner = null;
			BossScript built = null;
			Engine.Build(() =>
			{
				GameObject sources = Make.Obj("AnimationSources");
				spawner = Make.Obj("EnemySpawner", null, 240, 850, handler).GetComponent<MonoBehaviour>()
					.Set("animationSpeed", 3f).Set("animationSources", sources).Set("airEnemyPrefabs", new List<EnemyScript> { EnemyPrefab() })
					.Set("groundEnemyPrefabs", new List<EnemyScript>()).Set("seaEnemyPrefabs", new List<EnemyScript>());
				// Each path runs from Point0 at y 900 down to Point1 at y -100 at its own x: 240,
				// 120, 360 or 0.
				foreach (var path in new[] { ("TopToDown", 240), ("TopToDownLeft", 120), ("TopToDownRight", 360), ("DiagonalLeft", 0) })
				{
					GameObject source = Make.Obj(path.Item1, sources.transform);
					Make.Obj("Point0", source.transform, path.Item2, 900);
					Make.Obj("Point1", source.transform, path.Item2, -100);
				}
				// The boss gets no Root, since here only its activation is watched.
				built = Boss(null);
				spawner.Set("Boss", built.gameObject);
			});
			string spawned = "";
			HashSet<RandomMovement> seen = new HashSet<RandomMovement>();
			// At most 1200 frames; the loop stops as soon as the spawner activates the boss, so a
			// boss still inactive afterwards never came within that limit.
			for (int frame = 0; frame < 1200 && !built.gameObject.activeSelf; frame++)
			{
				Engine.Frame();
				// seen counts each RandomMovement once, though it stays among the spawner's
				// children for many frames; TopToDown is nine characters long, so Substring(9, 1)
				// gives L for TopToDownLeft and R for TopToDownRight.
				foreach (RandomMovement move in spawner.GetComponentsInChildren<RandomMovement>())
					if (seen.Add(move)) spawned += move.source.name == "TopToDown" ? "C" : move.source.name == "DiagonalLeft" ? "D" : move.source.name.Substring(9, 1);
			}
			boss = built;
			return spawned;
		}
	}

	public class Plays : Scene
	{
		[Fact]
		public void PlayerBulletKillsEnemy()
		{
			// Health 10 against 1000 damage: the kill counts and the bullet goes back to its pool
			// in the first frame, while the enemy stays active through its 0.2 s blast and is
			// pooled within the following second.
			EnemyScript enemy = Enemy(240, 500);
			PlayerBullet shot = Shot(true, 1000, enemy.transform.position);
			Engine.Frame();
			Assert.Equal(1, Constant.EnemyDeathCount);
			Assert.True(Recycled(shot));
			Assert.True(enemy.gameObject.activeSelf);
			Engine.Run(1);
			Assert.True(Recycled(enemy));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void EnemyBulletsHurtThePlayerAndFailTheLevel()
		{
			PlayerControlScript root = null;
			PlayerCollisionScript player = null;
			Engine.Build(() => { root = Root(); player = Player(); });
			Engine.Frame();
			float max = player.getMaxHealth();
			// The 40-damage shot must leave health between max - 40 and max - 35, a 5-point margin
			// over half a second; a second shot of the full maximum then fails the level, shows
			// FailText and pauses the game.
			PlayerBullet shot = Shot(false, 40, player.transform.position);
			Engine.Run(0.5f);
			Assert.InRange(player.getCurrentHealth(), max - 40, max - 35);
			Assert.True(Recycled(shot));
			Assert.False(root.isLevelCompleteFailShown);
			Shot(false, max, player.transform.position);
			Engine.Frame();
			Assert.False(root.isWon);
			Assert.True(root.isLevelCompleteFailShown);
			Assert.True(root.GetComponentInChildren<LevelCompleteScript>().FailText.activeSelf);
			Assert.True(Constant.isPaused());
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void BombKillsTheEnemies()
		{
			// Two bombs are bought so that one is left after the press, and both the stored count
			// and the HUD text must then read 1; the enemies at y 400 and y 700 must both fall.
			PreferenceManager.SetWeaponBought("Bomb", 2);
			HUDHandler hud = null;
			Engine.Build(() => hud = Hud(Player()));
			EnemyScript near = Enemy(240, 400), far = Enemy(100, 700);
			Engine.Frame();
			hud.onBombPressed();
			Engine.Run(2);
			Assert.True(Recycled(near) && Recycled(far));
			Assert.Equal(1, PreferenceManager.GetWeaponBought("Bomb"));
			Assert.Equal("1", hud.bombCount.text);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ShieldItemTakesTheHitBeforeHealth()
		{
			// The single shield is bought and then used, so the stored count drops to 0 and the 30
			// damage comes off MAX_PLAYER_SHEILD while health stays full.
			PreferenceManager.SetWeaponBought("Shield", 1);
			PlayerCollisionScript player = null;
			Engine.Build(() => player = Player());
			Engine.Frame();
			player.useSheildItem();
			Shot(false, 30, player.transform.position);
			Engine.Frame();
			Assert.Equal(Constant.MAX_PLAYER_SHEILD - 30, player.getCurrentSheild());
			Assert.Equal(player.getMaxHealth(), player.getCurrentHealth());
			Assert.Equal(0, PreferenceManager.GetWeaponBought("Shield"));
		}

		[Fact]
		public void BossIsBeatenWhenItsPartsFall()
		{
			PlayerControlScript root = null;
			BossScript boss = null;
			Engine.Build(() => { root = Root(); boss = Boss(root); });
			StartBoss(boss);
			// Only BackLeft and BackRight are shot, at 5000 damage each, and these two falling
			// must win the level within 3 s.
			Shot(true, 5000, At(boss, "BackLeft"));
			Shot(true, 5000, At(boss, "BackRight"));
			Engine.Run(3);
			Assert.True(root.isWon);
			Assert.True(root.GetComponentInChildren<LevelCompleteScript>().CompleteDialog.activeSelf);
			Assert.Empty(Engine.Exceptions);
		}

		// "Next" on the level-complete screen leaves the next level running, not paused.
		[Fact]
		public void NextAfterAWonLevelLeavesTheNextLevelRunning()
		{
			PlayerControlScript root = null;
			Engine.Build(() => root = Root());
			// isWon is set directly so the screen is shown as a win; one frame later timeScale
			// must be 0.
			root.isWon = true;
			root.showLevelFailCompleteScreen();
			Engine.Frame();
			Assert.Equal(0, Time.timeScale);
			root.GetComponentInChildren<LevelCompleteScript>().onNextPressed();
			Engine.Frame();
			// A new Root is built as the next level's scene; after its first frame the level
			// number must be 2 and timeScale back at 1.
			Engine.Build(() => Root());
			Engine.Frame();
			Assert.Equal(2, Constant.CURRENT_LVL);
			Assert.Equal(1, Time.timeScale);
		}

		// E1L1's table (one wave a line: 2C, then 2L,2R, then 3C,3L,3R) through the spawner, then the boss.
		// Each spawn gets a new RandomMovement along its path: C TopToDown, L TopToDownLeft, R TopToDownRight.
		[Fact]
		public void E1L1PlaysItsWavesInOrderThenTheBoss()
		{
			BossScript boss;
			Assert.Equal("CCLLRRCCCLLLRRR", Waves(typeof(EnemyContaierHandler), out boss));
			Assert.True(boss.gameObject.activeSelf);
			// The boss arrives with MidLeft switched off.
			Assert.False(boss.transform.Find("MidLeft").gameObject.activeSelf);
			Assert.Empty(Engine.Exceptions);
		}
	}

	public class Rules : Scene
	{
		// A table saved with Windows line ends and a final line end: each cell keeps its movement, the empty line holds nothing up.
		[Theory]
		[InlineData(typeof(EnemyContaierHandler))]
		[InlineData(typeof(EnemyContaierHandlerNew))]
		public void ATableWithWindowsLineEndsPlaysItsMovesThenTheBoss(System.Type handler)
		{
			// The stub's Resources.Load reads a path plus .txt from the Resources folder beside
			// the binary, so the table is written there and CURRENT_LVL is set to 11 to match the
			// file's name.
			string table = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "E1L11.txt");
			System.IO.File.WriteAllText(table, "1:(1C->V)\r\n\r\n1:(1L->D)\r\n");
			Constant.CURRENT_LVL = 11;
			// The expected CD means the first cell took TopToDown and the second DiagonalLeft; the
			// file is deleted in finally, so a failing assertion never leaves E1L11 behind for
			// later tests.
			try
			{
				BossScript boss;
				Assert.Equal("CD", Waves(handler, out boss));
				Assert.True(boss.gameObject.activeSelf);
			}
			finally { System.IO.File.Delete(table); }
		}

		[Fact]
		public void APooledEnemyShotDownComesBackWholeAndItsNextKillCounts()
		{
			EnemyScript prefab = EnemyPrefab();
			ObjectPool.CreatePool(prefab);
			// Spawned from a pool made here, so after the kill and a second of blast this same
			// instance is the next one Spawn returns, and its second kill must raise
			// EnemyDeathCount to 2.
			EnemyScript enemy = ObjectPool.Spawn(prefab, new Vector3(240, 500, 0));
			Shot(true, 1000, enemy.transform.position);
			Engine.Run(1);
			Assert.Same(enemy, ObjectPool.Spawn(prefab, new Vector3(240, 500, 0)));
			Shot(true, 1000, enemy.transform.position);
			Engine.Frame();
			Assert.Equal(2, Constant.EnemyDeathCount);
		}

		[Fact]
		public void OnlyTheKillingHitCountsAndADyingEnemyTakesNoMoreShots()
		{
			EnemyScript enemy = Enemy(240, 500);
			// 1 damage against health 10 leaves the enemy alive; the two 1000-damage bullets then
			// land in the same frame, and only one of them may be used up and counted.
			Shot(true, 1, enemy.transform.position);
			Engine.Run(0.2f);
			Assert.Equal(0, Constant.EnemyDeathCount);
			PlayerBullet first = Shot(true, 1000, enemy.transform.position), second = Shot(true, 1000, enemy.transform.position);
			Engine.Frame();
			Assert.Equal(1, Constant.EnemyDeathCount);
			Assert.Equal(1, new[] { first, second }.Count(b => b.gameObject.activeSelf));
		}

		[Fact]
		public void DamageBeyondTheShieldReachesHealthAndNoShieldIsLeft()
		{
			PreferenceManager.SetWeaponBought("Shield", 1);
			PlayerCollisionScript player = null;
			Engine.Build(() => player = Player());
			Engine.Frame();
			player.useSheildItem();
			// MAX_PLAYER_SHEILD + 30 empties the shield and passes the remaining 30 on to health.
			player.damagePlayer(Constant.MAX_PLAYER_SHEILD + 30);
			Assert.Equal(0, player.getCurrentSheild());
			Assert.Equal(player.getMaxHealth() - 30, player.getCurrentHealth());
			// No shield is left in stock, so using one again keeps the shield at 0.
			player.useSheildItem();
			Assert.Equal(0, player.getCurrentSheild());
		}

		[Fact]
		public void NoBombFallsUntilOneIsBought()
		{
			HUDHandler hud = null;
			Engine.Build(() => hud = Hud(Player()));
			EnemyScript enemy = Enemy(240, 400);
			Engine.Frame();
			// With none bought the press drops no bomb, and the count stays at 0 rather than going
			// below it.
			hud.onBombPressed();
			Engine.Run(1);
			Assert.True(enemy.gameObject.activeSelf);
			Assert.Equal(0, PreferenceManager.GetWeaponBought("Bomb"));
			PreferenceManager.SetWeaponBought("Bomb", 1);
			hud.onBombPressed();
			Engine.Run(1);
			Assert.True(Recycled(enemy));
		}

		// Looping with no times, the trigger leaves its cannon on and lets the frames go on.
		[Fact]
		public void LoopingTriggerWithNoTimesLeavesTheCannonOn()
		{
			Cannon gun = null;
			Engine.Build(() =>
			{
				gun = Make.Obj("Cannon", null, 240, 400, typeof(Cannon)).GetComponent<Cannon>();
				gun.bulletPrefab = bulletPrefab;
				TimeTriggerController trigger = gun.gameObject.Add<TimeTriggerController>();
				// An empty triggerTime array with loop on; Run goes on a separate task with a 5 s
				// wait, so a script caught in an endless loop fails this check instead of hanging
				// the whole run.
				trigger.triggerTime = new float[0];
				trigger.loop = true;
			});
			Assert.True(Task.Run(() => Engine.Run(1)).Wait(5000));
			Assert.True(gun.isTriggerOn);
		}

		[Fact]
		public void TheBossStandsWhileAPartStandsHoweverOftenAFallenOneIsHit()
		{
			PlayerControlScript root = null;
			BossScript boss = null;
			Engine.Build(() => { root = Root(); boss = Boss(root); });
			StartBoss(boss);
			Shot(true, 5000, At(boss, "BackLeft"));
			Engine.Run(1);
			// BackLeft takes a second 5000 shot after it has fallen, and BackRight is never hit,
			// so the boss must stand with BackLeft's Cannon disabled and BackRight's still
			// enabled.
			Shot(true, 5000, At(boss, "BackLeft"));
			Engine.Run(3);
			Assert.False(root.isLevelCompleteFailShown);
			Assert.True(boss.gameObject.activeSelf);
			Assert.False(boss.transform.Find("BackLeft").GetComponent<Cannon>().enabled);
			Assert.True(boss.transform.Find("BackRight").GetComponent<Cannon>().enabled);
		}
	}
}
