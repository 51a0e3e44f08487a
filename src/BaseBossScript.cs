using UnityEngine;

/// <summary>
/// What every boss shares: the gun count that its part losses run down, the explosions, and the
/// won level on Root.
/// </summary>
public class BaseBossScript : MonoBehaviour {
	public PlayerControlScript Root;
	public tk2dSpriteAnimator blastAnimation;

	protected int BossGunCount;
	protected Vector3 blastOffset;

	/// <summary>
	/// Counts the boss's active cannons, its own and its children's.
	/// </summary>
	protected void setBossGunCount () {
		BossGunCount = GetComponentsInChildren<Cannon>().Length;
	}

	protected void playBlast () {
		ObjectPool.CreatePool(blastAnimation);
		tk2dSpriteAnimator blast = ObjectPool.Spawn(blastAnimation, transform.position + blastOffset);
		blast.AnimationEventTriggered = HandleAnimationEvent;
		blast.PlayFrom(0);
	}

	void HandleAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
		if(clip.GetFrame(frameNo).eventInfo.Equals("AnimationEnded"))
			animator.Recycle();
	}

	public void onLevelComplete () {
		Root.isWon = true;
		Root.showLevelFailCompleteScreen();
	}
}
