/*
 * Tracks one pooled enemy's health and death. OnEnable resets health and visuals on each spawn,
 * and OnTriggerEnter subtracts player bullet damage and, at zero or below, plays the death
 * animation. The animation's frame events lead to AnimationEnded, which stops cannons, removes a
 * temporary spawn parent and recycles the enemy. Asteroids are never recycled: they go invisible
 * on death and are restored with full health once they fall below the screen.
 */
using UnityEngine;
using System;

public class EnemyScript : MonoBehaviour {

	private const int GUNCOMPONENT = 1;

	public DTO.UnitMetaInfo mMetaIfo;
	public Cannon mCannon;
	public CannonSecondryEmo mSecondryCannon;
	public Bomb mBomb;
	public int secondryEmoID;
	public int primaryEmoID;

	private float CurrentHealth;
	public float BaseHealth;
	
	public tk2dSpriteAnimator deathAnimation;

	public HitAnimationHandler hitAnimationPrefab;
	public bool isAstroid;
	public bool isBossPart;
	[SerializeField] private GameObject ArrowAndText;
	[SerializeField] private TutorialScript TutorialManager;
	private Vector3 DefaultPosition;
	public bool isTank;
	public float tankHealth;
	
	public bool shouldDestroyWhenOutOfBounds=true;

	// Runs on each spawn, as pooled enemies come back through SetActive(true).
	void OnEnable () {
		
		// Health grows with the level through Constant.getHealth, plus tankHealth for tanks.
		CurrentHealth=BaseHealth+Constant.getHealth(Constant.CURRENT_LVL)+(isTank?tankHealth:0);
		
		DefaultPosition = transform.localPosition;
		
		// Only enemies with a death animation have their collider and renderer turned off on
		// death, so only they need them restored.
		if(deathAnimation!=null){
			collider.enabled=true;
			deathAnimation.gameObject.SetActive(false);
			renderer.enabled=true;
		}
	}

	/// <summary>
	/// Reached through SendMessage from Update, from the death paths without an animation, and from
	/// the death animation's final event.
	/// </summary>
	public void AnimationEnded(){
		if(!isAstroid){
			// Train prefabs carry a cannon on their second child, which is switched off as well as
			// any cannon on the enemy itself.
			if(gameObject.name.Contains("TrainPrefab")){
				GameObject objCannon = gameObject.transform.GetChild(1).gameObject;
				Cannon cnnn = objCannon.GetComponent<Cannon>();
				if(cnnn!=null){
					print("train trigger off");
					cnnn.triggerOff();
				}else{
					print("train cannon is nul");
				}
			}
			
			Cannon cannon = gameObject.GetComponent<Cannon>();
			if(cannon!=null){
				cannon.triggerOff();
				
			}
			GameObject grandParent=null;
			if(transform.parent!=null){
				grandParent = transform.parent.gameObject;
			}
			// New Game Object is the default name of the temporary parent made by
			// EnemyContaierHandler.spawnEnemy for offset spawns; it is detached and destroyed so
			// it does not outlive the enemy's return to the pool.
			if(grandParent!=null && grandParent.name.Equals("New Game Object")){
				transform.parent = null;
				Destroy(grandParent);
			}
			this.Recycle<EnemyScript>();
		}else{
			
			deathAnimation.gameObject.SetActive(false);
			
		}
	}

	// Update is called once per frame
	void Update () {
		if(gameObject.rigidbody!=null){
			gameObject.rigidbody.WakeUp();
		}
		// Below y -50 the enemy counts as off screen: regular enemies are recycled, while
		// asteroids are revived in place with full health, collider on and opaque colour.
		if(transform.position.y < -50 && shouldDestroyWhenOutOfBounds){
			if(!isAstroid){
				gameObject.SendMessage("AnimationEnded");
			}else{
				deathAnimation.gameObject.SetActive(false);
				gameObject.SetActive(true);
				gameObject.collider.enabled=true;
				CurrentHealth=BaseHealth+Constant.getHealth(Constant.CURRENT_LVL)+(isTank?tankHealth:0);
				gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r,
				gameObject.GetComponent<tk2dSprite>().color.g,gameObject.GetComponent<tk2dSprite>().color.b,1f); 
			}
		}
	}

	public void OnTriggerEnter(Collider colObject)
	{
		// Hits are ignored while the collider is off during the death animation.
		if(!collider.enabled){
			return;
		}
		PlayerBullet pb = colObject.gameObject.GetComponent<PlayerBullet>();
		if(pb!=null){
			if(pb.isPlayerBullet){
				// Lasers pass through and keep hitting; other bullets return to the pool on
				// impact.
				if(!pb.isLaser){
				
					colObject.gameObject.GetComponent<PlayerBullet>().Recycle();
				}
				
				// A kill counts only on the hit that takes health from above zero to zero or
				// below: 5 health hit for 8 counts once, and later hits on an already dead enemy
				// do not.
				if(CurrentHealth >0 && CurrentHealth-pb.DAMAGE <=0)
					Constant.EnemyDeathCount++;
				CurrentHealth-=pb.DAMAGE;
				if(CurrentHealth<=0){
					// Destroying a boss part turns its parent's collider on.
					if(isBossPart){
						print("enabling collider");
						gameObject.transform.parent.gameObject.collider.enabled=true;
					}
					if(deathAnimation!=null){
						// In the tutorial the first kill reports the bonus as destroyed and later
						// kills report units.
						if(ArrowAndText != null){
							ArrowAndText.SetActive(false);
							if(!TutorialManager.isBonusDestroyed){
								TutorialManager.onDestroyBonus();
							}else{
								TutorialManager.onDestroyUnits();
							}
						}
						collider.enabled=false;
						deathAnimation.gameObject.SetActive(true);
						deathAnimation.SetFrame(0);
						deathAnimation.PlayFrom(0);
						deathAnimation.AnimationEventTriggered=HandleAnimationEvent;
						Constant.getSoundManager().playSound(Constant.Sounds.ENEMYDIE);
					}else{
						gameObject.SendMessage("AnimationEnded");
					}
				}else if(hitAnimationPrefab!=null){
				GameObject instance = null;
				// Secondary laser hits stay attached to the enemy at its centre; other hits appear
				// where the bullet is.
				if(pb.isSecondaryLazer){
					instance = ObjectPool.Spawn<HitAnimationHandler>(hitAnimationPrefab,transform.position).gameObject;
					instance.transform.parent = transform;
					instance.GetComponent<HitAnimationHandler>().isLaserHit=true;

				}else{
					instance = ObjectPool.Spawn<HitAnimationHandler>(hitAnimationPrefab,colObject.transform.position).gameObject;
					instance.GetComponent<HitAnimationHandler>().isLaserHit=false;	
				}
			instance.transform.Translate(0,0,-0.5f);
				}
				
			}	
		}else if(colObject.gameObject.tag.Equals("Bomb")){
			// Bomb-tagged objects destroy the enemy outright, with no damage check and no kill
			// count.
			onCollideWithPlayer();
		}
		
	}
	/// <summary>
	/// Runs the same death sequence as a lethal bullet without touching health.
	/// </summary>
	public void onCollideWithPlayer(){

                    if(deathAnimation!=null){
                        if(ArrowAndText != null){
                            ArrowAndText.SetActive(false);
                            if(!TutorialManager.isBonusDestroyed){
                                TutorialManager.onDestroyBonus();
                            }else{
                                TutorialManager.onDestroyUnits();
                            }
                        }

                        collider.enabled=false;
                        deathAnimation.gameObject.SetActive(true);
                        deathAnimation.SetFrame(0);
                        deathAnimation.PlayFrom(0);
                        deathAnimation.AnimationEventTriggered = HandleAnimationEvent;
                        Constant.getSoundManager().playSound(Constant.Sounds.ENEMYDIE);
                    }else {
                        gameObject.SendMessage("AnimationEnded");
                    }
	}
	/// <summary>
	/// Frame events drive the death animation: DisbleRenderOfParent hides the enemy's sprite
	/// partway through, and AnimationEnded resets the clip and sends AnimationEnded.
	/// </summary>
	private void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo); //the frame that triggered this event

		if (!isAstroid && frame.eventInfo.Equals("DisbleRenderOfParent") )
		{
			renderer.enabled=false;
		}else if(frame.eventInfo.Equals("AnimationEnded")){
			deathAnimation.StopAndResetFrame();
			gameObject.SendMessage("AnimationEnded");
		}
		
		// Any event on an asteroid turns off its collider and makes it fully transparent; Update
		// restores both once it passes below y -50.
		if(isAstroid){
		gameObject.collider.enabled = false;
			gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r,
				gameObject.GetComponent<tk2dSprite>().color.g,gameObject.GetComponent<tk2dSprite>().color.b,0f); 	
		}
		
	}

}
