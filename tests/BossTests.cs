using UnityEngine;
using Xunit;

// The other episodes' bosses that episode 5 brings on its first levels, as the host builds them.
public class BossTests : GameTest
{
	// Episode 5 at the level up to its boss, with the health a player has there; only what follows the boss's coming counts.
	static GameObject PlayToBoss(int level, string name)
	{
		PlayerPrefs.SetInt("UHealth", 23);
		PlayerPrefs.SetInt("URegeneration", 23);
		Constant.CURRENT_EP = 5;
		Constant.CURRENT_LVL = level;
		Engine.SceneLoader = Scenes.Load;
		Application.LoadLevel("SceneEp5");
		GameObject boss = null;
		for (int i = 0; i < 90 * 30 && boss == null; i++)
		{
			Engine.Frame();
			boss = GameObject.Find(name);
		}
		Engine.Exceptions.Clear();
		return boss;
	}

	[Fact]
	public void Boss3PartsFallByTheirHitBoxesAndTheLevelIsWon()
	{
		GameObject boss = PlayToBoss(3, "Boss3");
		PlayerBullet bullet = GameObject.Find("BulletFactory").GetComponent<BulletFactory>().playerBullet;
		foreach (GroupCollisionScript box in boss.GetComponentsInChildren<GroupCollisionScript>())
		{
			PlayerBullet shot = ObjectPool.Spawn(bullet, box.transform.position);
			shot.isPlayerBullet = true;
			shot.DAMAGE = 10000;
		}
		Engine.Run(1);
		Assert.False(boss.transform.FindChild("Tail").gameObject.activeSelf);
		Assert.False(boss.transform.FindChild("LeftClaw/HitBox").gameObject.activeSelf);
		Assert.True(boss.transform.FindChild("LeftClaw/LeftClawTail").gameObject.activeSelf);
		Engine.Run(2);
		Assert.Empty(Engine.Exceptions);
		Assert.True(GameObject.Find("Root").GetComponent<PlayerControlScript>().isWon);
	}

	[Fact]
	public void Boss5ClipClosesTheFinsJoinsTheGunsAndRetreats()
	{
		GameObject boss = PlayToBoss(5, "Boss5");
		Engine.Run(8.5f);
		Assert.Empty(Engine.Exceptions);
		Assert.Equal(260, boss.transform.FindChild("LeftFin").localEulerAngles.z, 1);
		Assert.Equal(100, boss.transform.FindChild("MidRight/RightFin").localEulerAngles.z, 1);
		Assert.False(boss.collider.enabled);
	}
}
