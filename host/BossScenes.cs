using System;
using UnityEngine;

// The bosses' parts: the tank's cannons, episode 4's Boss9 wings, and the other episodes' bosses that episode 5 brings on levels 1 to 5.
public static partial class Scenes
{
	// With it the level-1 boss outlives its first volley (18 s in) under the unupgraded gun.
	const float PartHealth = 1500;

	// The parts stand in a column over the player's line of fire.
	static void Cannons(BossScript boss, PlayerBullet bullet)
	{
		for (int i = 0; i < BossCannons.Length; i++)
		{
			Cannon gun = Gun(BossCannons[i], boss.transform, 0, -60 + 12 * i, bullet, false, 270);
			gun.rateOfFire = 1;
			boss.Set(BossCannons[i], gun);
			if (i == 0) continue;
			gun.gameObject.Box(80, 10);
			TankPartCollision part = gun.gameObject.Add<TankPartCollision>();
			part.BASE_HEALTH = PartHealth;
			part.deathAnimation = Blast(null);
		}
	}

	// Episode 4's wings: each a part that falls, holding a Boss9 enemy that fires from it and roams once let go.
	static void Boss9Parts(BossScript boss, PlayerBullet bullet)
	{
		GameObject path = Path("Boss9Source", null, 100, 500, 380, 500, 240, 350);
		for (int i = 0; i < 2; i++)
		{
			tk2dSprite wing = Make.Sprite(i == 0 ? "LeftWing" : "RightWing", boss.transform, "wing");
			wing.transform.localPosition = new Vector3(200 * i - 100, -40, 0);
			wing.gameObject.Box(80, 30);
			TankPartCollision part = wing.gameObject.Add<TankPartCollision>();
			part.BASE_HEALTH = PartHealth;
			part.deathAnimation = Blast(null);
			wing.gameObject.Add<Boss9PartDestructionhandler>().spritesToSetAsDestroyed = new[] { wing };
			GameObject go = Make.Obj("Boss9Enemy", wing.transform, 0, -30, typeof(EnemyScript), typeof(Boss9EnemyController), typeof(Renderer)).Tagged("enemy");
			go.Add<tk2dSprite>().SetSprite("boss9enemy");
			go.Box(40, 40, true);
			EnemyScript enemy = go.GetComponent<EnemyScript>();
			enemy.BaseHealth = 20;
			enemy.deathAnimation = Blast(go.transform);
			Make.Obj("Boss9CannonLocation", go.transform, 0, -25);
			enemy.mCannon = Gun("Cannon", go.transform, 0, -25, bullet, false, 270);
			Boss9EnemyController controller = go.GetComponent<Boss9EnemyController>();
			controller.bulletToFire = bullet;
			controller.angleOfFire = 270;
			controller.movSource = path;
			controller.startIndex = i;
		}
	}

	// Levels 1 to 5 bring the bosses of other episodes, 6 to 10 the episode's own.
	static void OtherBosses(EnemyContaierHandler spawner, PlayerBullet bullet)
	{
		spawner.canHaveOtherEpisodeBosses = true;
		spawner.bosses = new GameObject[Constant.LEVEL_PER_EPISODE];
		spawner.bosses[0] = Tank("Boss1", typeof(BossScript), bullet).gameObject;
		BossScript boss2 = Tank("Boss2", typeof(Boss2Script), bullet);
		EnemyScript drone = Enemy(1, bullet, null, false);
		drone.name = "BossDrone";
		drone.gameObject.Anim(Make.Clip("BossEnemySpawnRightAnim", 3, Vector3.zero, new Vector3(80, -200, 0), new Vector3(-40, -750, 0)));
		for (int i = 0; i < 2; i++)
		{
			BossEnemySpawnerScript hatch = Make.Obj(i == 0 ? "LeftHatch" : "RightHatch", boss2.transform, 260 * i - 130, 0, typeof(BossEnemySpawnerScript)).GetComponent<BossEnemySpawnerScript>();
			hatch.airEnemyPrefabs = drone;
			hatch.isRight = i == 1;
		}
		spawner.bosses[1] = boss2.gameObject;
		spawner.bosses[2] = Boss3(bullet);
		spawner.bosses[3] = Tank("Boss4", typeof(Boss4Script), bullet).gameObject;
		spawner.bosses[4] = Boss5(bullet);
		for (int level = 6; level <= Constant.LEVEL_PER_EPISODE; level++) spawner.bosses[level - 1] = spawner.Boss;
	}

	// A tank boss prefab of another episode over BossSource's first point.
	static BossScript Tank(string name, Type script, PlayerBullet bullet)
	{
		GameObject boss = Engine.Prefab(name);
		boss.transform.position = new Vector3(240, 640, 0);
		return Tank(boss, script, name.ToLower(), bullet);
	}

	// A tank boss: its script, sprite, box and cannons, moving along BossSource.
	static BossScript Tank(GameObject boss, Type script, string sprite, PlayerBullet bullet)
	{
		BossScript bossScript = (BossScript)boss.AddComponent(script);
		boss.Add<tk2dSprite>().SetSprite(sprite);
		boss.Box(300, 160, true);
		bossScript.blastAnimation = Blast(null);
		RandomMovement path = boss.Add<RandomMovement>();
		path.source = GameObject.Find("BossSource");
		path.loop = true;
		path.time = 2;
		Cannons(bossScript, bullet);
		return bossScript;
	}

	// Boss 3: two claws and a tail, each a part with its hit boxes; its arms and tail wave.
	static GameObject Boss3(PlayerBullet bullet)
	{
		GameObject boss = Engine.Prefab("Boss3");
		boss.transform.position = new Vector3(240, 640, 0);
		boss.Add<Boss3Script>().blastAnimation = Blast(null);
		boss.Add<tk2dSprite>().SetSprite("boss3");
		Boss3RandomMovement path = boss.Add<Boss3RandomMovement>();
		path.loop = true;
		path.time = 2;
		Make.Sprite("ripple", boss.transform, "ripple").transform.localPosition = new Vector3(0, -90, 0);
		for (int i = 0; i < 2; i++)
		{
			CollisionParentScript claw = Boss3Part(boss.transform, i == 0 ? Constant.Boss3Parts.LeftClaw : Constant.Boss3Parts.RightClaw, 140 * i - 70, -30, 3, -20);
			claw.Set("ChildObject", HitBox(claw.transform, claw.PartId, 0, -70, 50));
		}
		CollisionParentScript tail = Boss3Part(boss.transform, Constant.Boss3Parts.Tail, 0, 40, 5, 25);
		foreach (Transform segment in tail.transform.GetChild(0)) HitBox(segment, Constant.Boss3Parts.Tail, 0, 0, 30);
		return boss;
	}

	// A Boss3 part and its tail of segments.
	static CollisionParentScript Boss3Part(Transform boss, Constant.Boss3Parts id, float x, float y, int segments, float step)
	{
		CollisionParentScript part = Make.Obj(id.ToString(), boss, x, y, typeof(CollisionParentScript)).GetComponent<CollisionParentScript>();
		part.PartId = id;
		part.BASE_HEALTH = PartHealth;
		part.deathAnimation = Blast(null);
		GameObject tail = Make.Obj(id + "Tail", part.transform);
		GameObject[] pieces = new GameObject[segments];
		for (int i = 0; i < segments; i++)
		{
			pieces[i] = Make.Sprite("Segment" + i, tail.transform, "boss3segment").gameObject;
			pieces[i].transform.localPosition = new Vector3(0, step * i, 0);
			TailDTO dto = pieces[i].Add<TailDTO>();
			dto.XMAGNITUDE = 4 * i;
			dto.YMAGNITUDE = 2;
		}
		tail.Add<WaveEffectScript>().Set("TailSegments", pieces);
		part.Set("Tail", tail);
		return part;
	}

	static GameObject HitBox(Transform parent, Constant.Boss3Parts id, float x, float y, float size)
	{
		GameObject box = Make.Obj("HitBox", parent, x, y);
		box.Box(size, size, true);
		GroupCollisionScript group = box.Add<GroupCollisionScript>();
		group.PartId = id;
		group.hitAnimationPrefab = hitAnimation;
		return box;
	}

	// Boss 5: its animation closes the fins, joins the guns and retreats; a glow fades in and out as it comes.
	static GameObject Boss5(PlayerBullet bullet)
	{
		BossScript boss = Tank("Boss5", typeof(Boss5Script), bullet);
		Boss5GunsContoller guns = boss.gameObject.Add<Boss5GunsContoller>();
		guns.leftGun = boss.transform.FindChild("MidLeft").gameObject;
		guns.rightGun = boss.transform.FindChild("MidRight").gameObject;
		guns.leftGunFin = Make.Sprite("LeftFin", boss.transform, "fin").gameObject;
		guns.rightGunFin = Make.Sprite("RightFin", boss.transform, "fin").gameObject;
		foreach (GameObject gun in new[] { guns.leftGun, guns.rightGun })
		{
			Boss5GunsContoller fins = gun.Add<Boss5GunsContoller>();
			fins.leftGunFin = Make.Sprite("LeftFin", gun.transform, "gunfin").gameObject;
			fins.rightGunFin = Make.Sprite("RightFin", gun.transform, "gunfin").gameObject;
		}
		AnimationClip combine = Make.Clip("Boss5Combine", 8);
		combine.AddEvent(new AnimationEvent { time = 1, functionName = "CombinePhase1" });
		combine.AddEvent(new AnimationEvent { time = 4, functionName = "JoinParts" });
		combine.AddEvent(new AnimationEvent { time = 8, functionName = "Retreat" });
		boss.gameObject.Anim(combine);
		Make.Sprite("Glow", boss.transform, "glow").gameObject.Add<Boss5GlowHandler>();
		return boss.gameObject;
	}
}
