/*
 * Runs a boss's two phases. StartFiring disables collisions and the EnemyScript and starts a loop
 * that spawns a pooled bullet at the cannon child, keeps it attached and shaking for two seconds,
 * then releases and fires it. DetachEnemy stops that loop, rotates the boss half a turn, and one
 * second later startMovement restores collisions and adds looping random movement.
 */
using UnityEngine;
using System.Collections;

public class Boss9EnemyController : MonoBehaviour
{
    public PlayerBullet bulletToFire;
    public float rateOfFire = 1.0f;
    public float angleOfFire = 90; 
    public int startIndex;
	public GameObject movSource;
	/// <summary>
	/// Holds the bullet while it charges so DetachEnemy can recycle it; it is null between shots.
	/// </summary>
	private PlayerBullet instance;
    public void StartFiring()
    {
        collider.enabled = false;
        GetComponent<EnemyScript>().enabled = false;
        ObjectPool.CreatePool<PlayerBullet>(bulletToFire);
        StartCoroutine(fire());
    }


    private IEnumerator fire()
    {
        while (true)
        {
          
            instance = getBullet(transform.FindChild("Boss9CannonLocation").transform.position);
            instance.transform.parent = this.transform;
            iTween.ShakeScale(instance.gameObject, new Vector3(0.25f, 0.25f, 0), 2f);
			yield return new WaitForSeconds(2);
            // The bullet is unparented before shooting so it stops following the boss.
            instance.transform.parent = null;
            instance.setAngleAndShoot(10, angleOfFire);
            instance = null;
            yield return new WaitForSeconds(1);
        }
    }

    private PlayerBullet getBullet(Vector3 posVect)
    {
        PlayerBullet bullet = ObjectPool.Spawn<PlayerBullet>(bulletToFire, posVect);
        bullet.SpriteId = Constant.getBulletSpriteId(Constant.BulletSprite.Boss9Fire1);
        bullet.isPlayerBullet = false;
        // Enemy bullets deal half the player's upgraded attack value.
        bullet.DAMAGE = PreferenceManager.getUpgradedAttack() / 2f;
        return bullet;
    }

    public void DetachEnemy()
    {
        StopAllCoroutines();
		if(instance != null)
		{
			instance.Recycle();
		}
        iTween.RotateTo(gameObject, new Vector3(0, 0, 180), 1f);
        // The one-second delay matches the rotation's duration.
        Invoke ("startMovement", 1f);
    }

    private void startMovement()
    {
        transform.parent = null;
        RandomMovement mov = gameObject.AddComponent<RandomMovement>();
        mov.time = 1;
        mov.source = movSource;
        mov.delay = 0;
        mov.startFromFirstPoint = false;
        mov.i = startIndex;
        mov.loop = true;
        collider.enabled = true;
        GetComponent<EnemyScript>().enabled = true;
        transform.FindChild("Cannon").GetComponent<Cannon>().triggerOn();
    }
}
