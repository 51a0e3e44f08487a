using UnityEngine;

/// <summary>
/// A Cannon whose bullet prefab carries its own sprite and damage, so they are left as the prefab
/// sets them.
/// </summary>
public class CannonForPrefabBullet : Cannon {

	protected override PlayerBullet getBullet()
	{
		PlayerBullet bullet = ObjectPool.Spawn(bulletPrefab, transform.position);
		bullet.isPlayerBullet = isFiredByPlayer;
		return bullet;
	}
}
