/*
 * Gives one boss part its own health, BASE_HEALTH plus the boss health for the current level, and
 * subtracts damage on each GroupCollisionScript.onBulletHit carrying its PartId. At zero health it
 * plays a pooled death animation offset by blastOffet and raises onPartDestroyedEvent only once.
 * When that animation's AnimationEnded frame event fires, it hides the blast and either
 * ChildObject or, if that is unset, the tail and this part.
 */
using UnityEngine;

public class CollisionParentScript : MonoBehaviour {
	public Constant.Boss3Parts PartId ;
	public float BASE_HEALTH;
	private float CurrentHealth;
	[SerializeField]
	private GameObject ChildObject;
	[SerializeField]
	private GameObject Tail;
	public tk2dSpriteAnimator deathAnimation;
	public Vector3 blastOffet;
	
	private bool onDestroyedCalled = false;
	
	public static event System.Action onPartDestroyedEvent;
	// Use this for initialization
	void Start () {
		ObjectPool.CreatePool (deathAnimation);
		CurrentHealth = BASE_HEALTH + Constant.getBossHealth(Constant.CURRENT_LVL);
		
		GroupCollisionScript.onBulletHit += onPartHit;
	}
	
	public void onPartHit(Constant.Boss3Parts id, float damage){
		if(PartId == id){
			CurrentHealth -= damage;
			if(CurrentHealth<=0){
				print("destroy boss");
				// Nothing happens at zero health unless some listener is subscribed to
				// onPartDestroyedEvent.
				if(onPartDestroyedEvent != null){
					if(deathAnimation != null){
						tk2dSpriteAnimator temp = getDeathAnimation();
						temp.AnimationEventTriggered = HandleAnimationEvent;
						temp.PlayFrom(0);
					}
					if(!onDestroyedCalled){
					onDestroyedCalled = true;
					onPartDestroyedEvent();
					}
				}
				else{
					print("is null");
				}
			}
		}
	}
	
	public tk2dSpriteAnimator getDeathAnimation(){
			tk2dSpriteAnimator tempAnimation = (tk2dSpriteAnimator)ObjectPool.Spawn(deathAnimation, gameObject.transform.position + blastOffet);
			return tempAnimation;
		}
	
	void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
        if (frame.eventInfo.Equals("AnimationEnded"))
        {
            animator.gameObject.SetActive(false);
			if(ChildObject!=null)
				ChildObject.SetActive(false);
			else{
				if(Tail !=null)
					Tail.SetActive(false);
				gameObject.SetActive(false);
			}
        }
    }
	void OnDestroy(){//Destroying remover event
		// Unsubscribing here matches the subscription in Start, so the static event stops calling
		// into a destroyed part.
		GroupCollisionScript.onBulletHit -=onPartHit;
	}
}
