using UnityEngine;
using DTO;

/// <summary>
/// The player's plane: follows the touch within the screen, takes pickups into its gun and drops
/// bombs.
/// </summary>
public class PlayerEntity : Entity {

	const int MAX_BULLET_COUNT = 5;
	const float WAVE_MAGNITUDE_STEP = 10f;
	static readonly float[] SECONDARY_DAMAGE = { Constant.Rocket1_Damage, Constant.TrackerGun_Damage, Constant.Rocket2_Damage, Constant.LazerTracker_Damage, Constant.Lazer_Damage };

	public PlayerBomb bombPrefab;
	private Cannon gun;
	private Bomb bomb;

	void Awake () {
		gun = GetComponentInChildren<Cannon>();
		bomb = GetComponentInChildren<Bomb>();
	}

	/// <summary>
	/// Fires the weapon selected in the store, if it is one of the five with bullet data (ids 0 to 4
	/// in the order of Constant.SecondaryWeapon); its shots carry a PlayerBullet so enemies take
	/// the weapon's damage.
	/// </summary>
	void Start () {
		int id = PreferenceManager.GetSelectedWeapon() - (int)Constant.SecondaryWeapon.RocketI;
		if(id < 0 || id >= SECONDARY_DAMAGE.Length)
			return;
		CannonSecondryEmo secondary = GetComponentInChildren<CannonSecondryEmo>();
		secondary.triggerOn(secondary.mBulletPattern, id);
		PlayerBullet shot = secondary.Emo.gameObject.AddComponent<PlayerBullet>();
		shot.isPlayerBullet = true;
		shot.DAMAGE = SECONDARY_DAMAGE[id];
	}

	/// <summary>
	/// Moves by the touch offset and keeps the plane on the 480 by 800 screen.
	/// </summary>
	public void setMovement(float pX, float pY)
	{
		setMovementTemp(pX, pY);
		setPosition(Mathf.Clamp(getX(), 0, Constant.SCREEN_WIDTH), Mathf.Clamp(getY(), 0, Constant.SCREEN_HEIGHT));
	}

	public void pickUpUpgrade(Pickup pPickup)
	{
		switch(pPickup.mType)
		{
		case Constant.PICK_UP.RATE_OF_FIRE:
			// Faster by the pickup's factor, but never beyond the best bought rate.
			gun.rateOfFire = Mathf.Max(gun.rateOfFire / pPickup.mValue, PreferenceManager.MAX_RATE_OF_FIRE);
			break;
		case Constant.PICK_UP.BULLET_COUNT:
			gun.bulletCount = System.Math.Min(gun.bulletCount + pPickup.mValue, MAX_BULLET_COUNT);
			break;
		case Constant.PICK_UP.FIRE_PATTERN:
			gun.mBulletPattern = (Constant.Bullet_Pattern)pPickup.mValue;
			break;
		case Constant.PICK_UP.HEALTH_REFILL:
			GetComponent<PlayerCollisionScript>().resetHealth();
			break;
		case Constant.PICK_UP.BULLET_SPEED:
			gun.bulletSpeed += pPickup.mValue;
			break;
		case Constant.PICK_UP.WAVE_MAGNITUDE:
			gun.waveMagnitude += pPickup.mValue * WAVE_MAGNITUDE_STEP;
			break;
		}
	}

	public void fireBomb()
	{
		bomb.triggerOn(Constant.Bomb_Type.RADIUS, bombPrefab);
	}
}
