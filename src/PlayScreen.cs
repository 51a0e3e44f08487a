using UnityEngine;

public class PlayScreen : MonoBehaviour {

	/// <summary>
	/// A level is open in an unlocked episode when it is the first or the one before it has stars.
	/// </summary>
	void Start () {
		int ep = Constant.CURRENT_EP;
		for(int level = 1; level <= Constant.LEVEL_PER_EPISODE; level++)
			transform.FindChild(level.ToString()).GetComponent<LevelButtonScript>().setCurr_EpisodeAndLEvel(ep, level,
				PreferenceManager.getEpisodeUnlockedStatus(ep) && (level == 1 || PreferenceManager.GetLevelCompleteStatus(ep, level - 1) > 0));
	}

	/// <summary>
	/// The first play goes through the intro and the tutorial; IntermediateScene's WaitSceneScript
	/// then loads the episode's scene.
	/// </summary>
	public void LoadLevel (int episode, int level) {
		Constant.CURRENT_EP = episode;
		Constant.CURRENT_LVL = level;
		Application.LoadLevel(PreferenceManager.getHasTutorialPlayed() ? "IntermediateScene" : "IntroScene");
	}
}
