using UnityEngine;

/// <summary>
/// A boss part that the player's bullets wear down. When its health is gone it explodes, its
/// cannon falls silent and onPartDestroyedEvent is raised, once.
/// </summary>
public class TankPartCollision : MonoBehaviour {
	public float BASE_HEALTH;
	public tk2dSpriteAnimator deathAnimation;

	private float CurrentHealth;

	public static event System.Action onPartDestroyedEvent;

	void Start () {
		CurrentHealth = BASE_HEALTH + Constant.getBossHealth(Constant.CURRENT_LVL);
	}

	public void OnTriggerEnter (Collider colObject) {
		PlayerBullet pb = colObject.gameObject.GetComponent<PlayerBullet>();
		if(!collider.enabled || pb == null || !pb.isPlayerBullet)
			return;
		if(!pb.isLaser)
			pb.Recycle();
		Constant.getSoundManager().playSound(Constant.Sounds.BOSSHIT);
		CurrentHealth -= pb.DAMAGE;
		if(CurrentHealth <= 0)
			destroyPart();
	}

	private void destroyPart () {
		// With its collider off the part takes no more hits, so the event is raised only once.
		collider.enabled = false;
		Cannon cannon = GetComponent<Cannon>();
		if(cannon != null){
			cannon.triggerOff();
			cannon.enabled = false;
		}
		if(deathAnimation != null){
			ObjectPool.CreatePool(deathAnimation);
			tk2dSpriteAnimator blast = ObjectPool.Spawn(deathAnimation, transform.position);
			blast.AnimationEventTriggered = HandleAnimationEvent;
			blast.PlayFrom(0);
		}
		SendMessage("DestoryingSelfHook");
		if(onPartDestroyedEvent != null)
			onPartDestroyedEvent();
	}

	void HandleAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
		if(clip.GetFrame(frameNo).eventInfo.Equals("AnimationEnded"))
			animator.Recycle();
	}
}
