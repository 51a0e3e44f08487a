using UnityEngine;

/// <summary>
/// Runs the tutorial: the bonus enemy first, then the units, then on to the chosen level.
/// </summary>
public class TutorialScript : MonoBehaviour {
	public bool isBonusDestroyed = false;
	// Shown once the bonus enemy is down; each one's EnemyScript reports its end here.
	public GameObject[] units;

	private int unitsLeft;

	void Start () {
		Constant.IS_TUTORIAL_ACTIVE = true;
	}

	public void onDestroyBonus () {
		isBonusDestroyed = true;
		unitsLeft = units.Length;
		foreach(GameObject unit in units)
			unit.SetActive(true);
	}

	public void onDestroyUnits () {
		unitsLeft--;
		if(unitsLeft == 0)
			Invoke("endTutorial", 2.0f);
	}

	/// <summary>
	/// IntermediateScene loads the episode and level that were chosen before the tutorial.
	/// </summary>
	void endTutorial () {
		PreferenceManager.setTutorialPlayed();
		Constant.IS_TUTORIAL_ACTIVE = false;
		Application.LoadLevel("IntermediateScene");
	}
}
