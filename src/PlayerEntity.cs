using UnityEngine;
using DTO;

/// <summary>
/// The player's plane: follows the touch within the screen, takes pickups into its gun and drops
/// bombs.
/// </summary>
public class PlayerEntity : Entity {

	const int MAX_BULLET_COUNT = 5;
	const float WAVE_MAGNITUDE_STEP = 10f;

	public PlayerBomb bombPrefab;
	private Cannon gun;
	private Bomb bomb;

	void Awake () {
		gun = GetComponentInChildren<Cannon>();
		bomb = GetComponentInChildren<Bomb>();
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
