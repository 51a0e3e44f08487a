using UnityEngine;

/// <summary>
/// Boss 3's parts are CollisionParentScripts; it is beaten when the last of them falls.
/// </summary>
public class Boss3Script : BaseBossScript {

	public void startBoss (bool BossFlag, int BossDifficultyLevel, int UnitDifficultyLevel) {
		// The parts take their health from the level themselves.
		if(BossFlag){
			BossGunCount = GetComponentsInChildren<CollisionParentScript>().Length;
			CollisionParentScript.onPartDestroyedEvent += onDestoryPart;
		}
	}

	public void onDestoryPart () {
		BossGunCount--;
		if(BossGunCount == 0){
			Constant.getSoundManager().playSound(Constant.Sounds.BOSSEXPLODE);
			playBlast();
			Invoke("onLevelComplete", 2.0f);
		}
	}

	void OnDestroy () {
		CollisionParentScript.onPartDestroyedEvent -= onDestoryPart;
	}
}
