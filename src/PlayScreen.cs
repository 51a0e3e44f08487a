using UnityEngine;

public class PlayScreen : MonoBehaviour {

	/// <summary>
	/// IntermediateScene's WaitSceneScript then loads the episode's scene.
	/// </summary>
	public void LoadLevel (int episode, int level) {
		Constant.CURRENT_EP = episode;
		Constant.CURRENT_LVL = level;
		Application.LoadLevel("IntermediateScene");
	}
}
