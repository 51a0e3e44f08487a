/*
 * Plays a one-shot hit effect with a tk2d sprite animator and listens for frame events. It picks
 * the laser clip, or the normal clip at quarter scale. One event hides the renderer; the other
 * returns the object to its pool.
 */
using UnityEngine;

public class HitAnimationHandler : MonoBehaviour {
	
	tk2dSpriteAnimator hitAnimation;

	public bool isLaserHit;
	void Start () {
		
		hitAnimation = GetComponent<tk2dSpriteAnimator>();
		// we want to make sure it is not playing the animation in
		// another state when we need it for this state
		hitAnimation.StopAndResetFrame();
		// then when we need it to play we tell it to
		if(isLaserHit) {
			hitAnimation.Play("HitLazer");
		}else {
			hitAnimation.Play("Hit");
			transform.localScale = new Vector3(0.25f,0.25f,1);
		}
		// Assigning with = replaces any listener already on this animator rather than adding to
		// it.
		hitAnimation.AnimationEventTriggered  = HandleAnimationEvent;
	}
	
	void HandleAnimationEvent( tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo )
	{
		tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
		if( frame.eventInfo.Equals("DisbleRenderOfParent"))
		{
			renderer.enabled = false;
		} else if(frame.eventInfo.Equals("AnimationEnded")) {
			ObjectPoolExtensions.Recycle(this);
		}
	}

}
