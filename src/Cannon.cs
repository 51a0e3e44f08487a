using UnityEngine;

/// <summary>
/// Fires a volley of pooled bullets from its position every rateOfFire seconds while triggered
/// and enabled. The player's gun takes its rate and damage from the bought upgrades.
/// </summary>
public class Cannon : MonoBehaviour {

	const int CIRCLE_BULLETS = 20;
	const float SPREAD_ANGLE = 10f;
	const float SPIRAL_STEP = 20f;
	const float WAVE_STEP = 0.5f;
	const float CLUSTER_EXPLOSION_TIME = 1f;
	const int CLUSTER_COUNT = 6;

	public PlayerBullet bulletPrefab;
	public ClusterBullet clusterPrefab;
	public Constant.Bullet_Pattern mBulletPattern = Constant.Bullet_Pattern.STRAIGHT;
	public Constant.BulletSprite bulletSprite = Constant.BulletSprite.YellowBullet;
	public Constant.BulletDamageIntensity damageIntensity = Constant.BulletDamageIntensity.Low;
	public bool isFiredByPlayer;
	public bool isTriggerOn = false;
	public float rateOfFire = 1f;
	public float angleOfFire = 90f;
	public float bulletSpeed = 10f;
	public float damage = 5f;
	public int bulletCount = 1;
	public float waveMagnitude = 30f;

	private float timeSinceVolley;
	private int volley;

	void Start () {
		if(isFiredByPlayer){
			rateOfFire = PreferenceManager.getUpgradedRateOfFire();
			damage = PreferenceManager.getUpgradedAttack();
		}
		ObjectPool.CreatePool(bulletPrefab);
		if(clusterPrefab != null)
			ObjectPool.CreatePool(clusterPrefab);
	}

	void Update () {
		if(!isTriggerOn)
			return;
		timeSinceVolley += Time.deltaTime;
		if(timeSinceVolley >= rateOfFire){
			timeSinceVolley = 0;
			Fire();
		}
	}

	/// <summary>
	/// The first volley comes rateOfFire seconds after the trigger.
	/// </summary>
	public void triggerOn()
	{
		isTriggerOn = true;
		timeSinceVolley = 0;
	}

	public void triggerOff()
	{
		isTriggerOn = false;
	}

	void Fire()
	{
		switch(mBulletPattern)
		{
		case Constant.Bullet_Pattern.STRAIGHT:
		case Constant.Bullet_Pattern.LASER:
			spreadFire(angleOfFire);
			break;
		case Constant.Bullet_Pattern.CIRCULAR:
			for(int i = 0; i < CIRCLE_BULLETS; i++)
				shoot(angleOfFire + i * 360f / CIRCLE_BULLETS);
			break;
		case Constant.Bullet_Pattern.FOLLOW:
			// Aims at the target GunRotationScript turns to; with none left it fires straight.
			GameObject target = GameObject.FindGameObjectWithTag(isFiredByPlayer ? "enemy" : Constant.TAG_PLAYER);
			spreadFire(target == null ? angleOfFire : Mathf.Rad2Deg * Constant.getAngle(target.transform.position, transform.position));
			break;
		case Constant.Bullet_Pattern.SPIRAL:
			shoot(angleOfFire + volley * SPIRAL_STEP);
			break;
		case Constant.Bullet_Pattern.WAVE:
			spreadFire(angleOfFire + waveMagnitude * Mathf.Sin(volley * WAVE_STEP));
			break;
		case Constant.Bullet_Pattern.CLUSTER:
			ClusterBullet cluster = ObjectPool.Spawn(clusterPrefab, transform.position);
			cluster.isPlayerBullet = isFiredByPlayer;
			// The cluster flies along its own local up.
			cluster.setRotation(angleOfFire - 90);
			cluster.setAngleAndShoot(new ClusterDTO(CLUSTER_EXPLOSION_TIME, bulletSpeed, bulletSpeed, CLUSTER_COUNT));
			break;
		}
		volley++;
	}

	/// <summary>
	/// bulletCount bullets fanned SPREAD_ANGLE apart around pAngle.
	/// </summary>
	void spreadFire(float pAngle)
	{
		for(int i = 0; i < bulletCount; i++)
			shoot(pAngle + (i - (bulletCount - 1) / 2f) * SPREAD_ANGLE);
	}

	void shoot(float pAngle)
	{
		getBullet().setAngleAndShoot(bulletSpeed, pAngle);
	}

	protected virtual PlayerBullet getBullet()
	{
		PlayerBullet bullet = ObjectPool.Spawn(bulletPrefab, transform.position);
		bullet.SpriteId = Constant.getBulletSpriteId(bulletSprite);
		bullet.DAMAGE = damage * Constant.getBulletDamage(damageIntensity);
		bullet.isPlayerBullet = isFiredByPlayer;
		bullet.isLaser = mBulletPattern == Constant.Bullet_Pattern.LASER;
		return bullet;
	}
}
