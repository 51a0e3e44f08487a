using UnityEngine;

// Enemy prefabs' parts: the hit animation, the deformer, episode 4's death spawner and the guns that turn, sweep, burst or fire shells.
public static partial class Scenes
{
	// The scene's hit animation, that enemies and boss parts spawn.
	static HitAnimationHandler hitAnimation;

	static HitAnimationHandler HitAnimation()
	{
		HitAnimationHandler hit = Engine.Prefab("HitAnimation").Add<HitAnimationHandler>();
		hit.gameObject.Add<tk2dSprite>();
		tk2dSpriteAnimator animator = hit.gameObject.Add<tk2dSpriteAnimator>();
		animator.clips.Add(Clip("Hit", "", "", "AnimationEnded"));
		animator.clips.Add(Clip("HitLazer", "", "", "AnimationEnded"));
		return hit;
	}

	// What some codes add to the plain enemy: 1 on the ground turns to the player, 5 fires clusters, 9 sweeps its gun.
	static void Arm(EnemyScript enemy, int code, bool ground)
	{
		enemy.hitAnimationPrefab = hitAnimation;
		if (ground && code == 1) enemy.gameObject.Add<EnemyRotateFollow>().offset = 90;
		if (code == 9) enemy.mCannon.gameObject.Add<CanonRotationSync>().offset2 = 270;
		if (code != 5 || ground) return;
		enemy.mCannon.mBulletPattern = Constant.Bullet_Pattern.CLUSTER;
		enemy.mCannon.clusterPrefab = Engine.Prefab("Cluster").Add<ClusterBullet>().Set("BulletPrefab", Shell());
		enemy.mCannon.clusterPrefab.gameObject.Add<tk2dSprite>().SetSprite("cluster");
	}

	// A shot that carries its own sprite and damage.
	static PlayerBullet Shell()
	{
		PlayerBullet shell = Engine.Prefab("Shell").Add<PlayerBullet>();
		shell.gameObject.Add<tk2dSprite>().SetSprite("shell");
		shell.gameObject.Box(12, 24, true);
		shell.DAMAGE = 10;
		return shell;
	}

	// The ground gun of code 7: it fires shells at the player and turns to him.
	static Cannon ShellGun(Transform parent)
	{
		CannonForPrefabBullet gun = Make.Obj("Cannon", parent, 0, -30, typeof(CannonForPrefabBullet), typeof(GunRotationScriptPrefabCannon)).GetComponent<CannonForPrefabBullet>();
		gun.bulletPrefab = Shell();
		gun.mBulletPattern = Constant.Bullet_Pattern.FOLLOW;
		gun.angleOfFire = 270;
		gun.rateOfFire = 1.5f;
		return gun;
	}

	// The deformer (air code 8): it carries two parts onto the screen, where they split off after 5 s.
	static EnemyScript Deformer(PlayerBullet bullet, GameObject source)
	{
		GameObject go = Engine.Prefab("Enemy8");
		go.Add<DeformerScript>().source = source;
		go.Add<RandomMovement>();
		EnemyScript enemy = go.Add<EnemyScript>();
		for (int i = 0; i < 2; i++)
		{
			EnemyScript part = Enemy(1, bullet, null, false);
			part.transform.parent = go.transform;
			part.transform.localPosition = new Vector3(60 * i - 30, 0, 0);
			part.collider.enabled = false;
		}
		return enemy;
	}

	// Episode 4's spawner (air code 7): at its death four items spread out from it, fade and fire.
	static void DeathSpawner(EnemyScript enemy, PlayerBullet bullet)
	{
		enemy.GetComponent<SimpleMovementScript>().enabled = false;
		Transform[] items = enemy.gameObject.Add<Ep9DeathSpawnerContoller>().objsToActivate = new Transform[4];
		for (int i = 0; i < items.Length; i++)
		{
			float angle = 45 + 90 * i;
			Cannon gun = Gun("Item" + i, enemy.transform, 110 * Mathf.Cos(angle * Mathf.Deg2Rad), 110 * Mathf.Sin(angle * Mathf.Deg2Rad), bullet, false, angle);
			gun.rateOfFire = 0.1f;
			gun.isTriggerOn = true;
			gun.enabled = false;
			gun.gameObject.Add<tk2dSprite>().SetSprite("enemy7item");
			gun.gameObject.Add<Ep9DeathSpawnedItemContoller>().enabled = false;
			items[i] = gun.gameObject.Inactive().transform;
		}
	}
}
