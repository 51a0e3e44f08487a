using UnityEngine;

public class EpisodeButtonScript : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void onPlayPressed(){
		// The button's object name must be the episode number; a non-numeric name makes Convert
		// throw a FormatException.
		Constant.CURRENT_EP = System.Convert.ToInt32(gameObject.name);
		Application.LoadLevel("SceneMenu");
	}
}
