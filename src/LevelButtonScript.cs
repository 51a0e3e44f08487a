/*
 * Level-select button that stores which episode and level it stands for and whether it is
 * unlocked. A press either loads the episode scene directly or passes the pair to PlayScreen.
 */
using UnityEngine;

public class LevelButtonScript : MonoBehaviour {

    public PlayScreen PlayView;
    private int Curr_Episode=6;
    private int Level = 1;
    bool isUnlocked = true;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void onPlayPressed(){
		// The GameObject's name must be a plain integer, or Convert.ToInt32 throws.
		Constant.CURRENT_LVL=System.Convert.ToInt32(gameObject.name);
		print("Current level : "+Constant.CURRENT_LVL);
		Application.LoadLevel("SceneEp"+Constant.CURRENT_EP);
	}
	
	public void setCurr_EpisodeAndLEvel(int pCurr_Episode,int pLevel,bool pIsUnlocked)
	{
		Curr_Episode = pCurr_Episode;
		Level = pLevel;
		isUnlocked = pIsUnlocked;
	}
	
	public void onLevelButtonPressed(){
		if(isUnlocked)
		{
			PlayView.LoadLevel(Curr_Episode, Level);
		}
	}
	

}
