using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Episode 4's boss: the Boss9EnemyControllers on its parts fire from the start of the fight and
/// break away when their part falls.
/// </summary>
public class Boss9Script : BossScript {

	private List<Boss9EnemyController> attached = new List<Boss9EnemyController>();

	public new void startBoss (bool BossFlag, int BossDifficultyLevel, int UnitDifficultyLevel) {
		base.startBoss(BossFlag, BossDifficultyLevel, UnitDifficultyLevel);
		if(!BossFlag)
			return;
		attached.AddRange(GetComponentsInChildren<Boss9EnemyController>());
		foreach(Boss9EnemyController enemy in attached)
			enemy.StartFiring();
		TankPartCollision.onPartDestroyedEvent += detachFromFallenParts;
	}

	/// <summary>
	/// The event does not tell which part fell; a fallen part is one whose collider is off.
	/// </summary>
	void detachFromFallenParts () {
		foreach(TankPartCollision part in GetComponentsInChildren<TankPartCollision>())
			if(!part.collider.enabled)
				foreach(Boss9EnemyController enemy in part.GetComponentsInChildren<Boss9EnemyController>())
					if(attached.Remove(enemy))
						enemy.DetachEnemy();
	}

	void OnDestroy () {
		TankPartCollision.onPartDestroyedEvent -= onDestoryPart;
		TankPartCollision.onPartDestroyedEvent -= detachFromFallenParts;
	}
}
