using UnityEngine;

/// <summary>
/// The player's health and shield. Enemy bullets and enemies hurt it, the shield first; health
/// regenerates by the upgraded percentage a second, and at zero the level fails.
/// </summary>
public class PlayerCollisionScript : MonoBehaviour {

	private float maxHealth;
	private float currentHealth;
	private float currentSheild = 0;

	void Start () {
		maxHealth = Constant.getPlayerHealth();
		currentHealth = maxHealth;
	}

	void Update () {
		if(currentHealth > 0)
			currentHealth = Mathf.Min(maxHealth, currentHealth + maxHealth * PreferenceManager.getUpgradedRegenration() / 100f * Time.deltaTime);
	}

	public void OnTriggerEnter(Collider colObject)
	{
		PlayerBullet bullet = colObject.gameObject.GetComponent<PlayerBullet>();
		EnemyScript enemy = colObject.gameObject.GetComponent<EnemyScript>();
		if(bullet != null && !bullet.isPlayerBullet){
			hit(bullet.DAMAGE);
			if(!bullet.isLaser)
				bullet.Recycle();
		}else if(enemy != null){
			// A suicider crashes into the player and dies with it.
			if(colObject.gameObject.GetComponent<SuciderMovementScript>() != null){
				hit(Constant.SUICIDER_HIT_DAMAGE);
				enemy.onCollideWithPlayer();
			}else{
				hit(Constant.NORMALENEMY_HIT_DAMAGE);
			}
		}
	}

	void hit(float pDamage)
	{
		Constant.getSoundManager().playSound(currentSheild > 0 ? Constant.Sounds.PLAYERSHIELDHIT : Constant.Sounds.PLAYERHIT);
		damagePlayer(pDamage);
	}

	/// <summary>
	/// The shield takes the damage first; what it cannot hold goes to health.
	/// </summary>
	public void damagePlayer(float pDamage)
	{
		if(currentHealth <= 0)
			return;
		float toHealth = Mathf.Max(0, pDamage - currentSheild);
		currentSheild = Mathf.Max(0, currentSheild - pDamage);
		currentHealth -= toHealth;
		if(currentHealth <= 0){
			Constant.getSoundManager().playSound(Constant.Sounds.PLAYERDIE);
			PlayerControlScript root = GameObject.Find("Root").GetComponent<PlayerControlScript>();
			root.isWon = false;
			root.showLevelFailCompleteScreen();
		}
	}

	/// <summary>
	/// Uses up one owned shield, as HUDHandler.onBombPressed uses a bomb, and fills the shield.
	/// </summary>
	public void useSheildItem()
	{
		if(PreferenceManager.GetWeaponBought(Constant.SecondaryWeapon.Shield.ToString()) > 0){
			PreferenceManager.SetWeaponConsumed(Constant.SecondaryWeapon.Shield.ToString(), 1);
			currentSheild = Constant.MAX_PLAYER_SHEILD;
		}
	}

	public void resetHealth()
	{
		currentHealth = maxHealth;
	}

	public float getCurrentHealth()
	{
		return currentHealth;
	}

	public float getMaxHealth()
	{
		return maxHealth;
	}

	public float getCurrentSheild()
	{
		return currentSheild;
	}

	public float getMaxSheild()
	{
		return Constant.MAX_PLAYER_SHEILD;
	}
}
