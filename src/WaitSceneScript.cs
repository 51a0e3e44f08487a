using UnityEngine;

public class WaitSceneScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		LoadEpisode ();
	}

	/// <summary>
	/// Scene name is "SceneEp" plus the episode number, for example "SceneEp2".
	/// </summary>
	public void LoadEpisode()
	{
		Application.LoadLevel ("SceneEp" + Constant.CURRENT_EP);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
