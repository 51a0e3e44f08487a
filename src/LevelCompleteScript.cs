using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelCompleteScript : MonoBehaviour {
	
	public const int ShowRateUsScreenMod = 3;
	
	public GameObject WinTextPanel , FailText, StarsPanel;
	public bool isWon = false;
	public int Score = 200;
	public int Stars = 2;
	public int BossScore = 200;
	public int PlayerHealth = 2;
	public float ScoreToCoinsMod = 0.015f;
	public float CoinsToCashMod = 0.17f;

	public GameObject CompleteDialog;
	public GameObject ContinueDialog;
	public TextMesh TimerText;
	
	// timer
	private const float MAX_TIMER_TIME = 10.0f;
	private float maxTimer;
	private bool isStarted = false;
	private float timeLeft;
	private bool timerPaused = false;

	void Start () {
		PreferenceManager.incrementLevelCompleteScreenCounter();
		Constant.ShowMopubInterstitial();
	
	}
	
	public void setValues(bool pIsWon,int pStars,int pScore,int pBossSCore,int pHealth){
		isWon = pIsWon;
		Score = pScore;
		Stars = pStars;
		BossScore = pBossSCore;
		PlayerHealth = pHealth;
		loadContentView();
	}
	
	public void loadContentView(){
		logFlurryLevelStatus(isWon);
		if(!isWon){
			
			transform.FindChild("BGHeader").GetComponent<tk2dSprite>().spriteId = transform.FindChild("BGHeader").GetComponent<tk2dSprite>().GetSpriteIdByName("Level-Failed");
			transform.FindChild("ButtonsLevelComplete").gameObject.SetActive(false);
			transform.FindChild("ButtonsLevelFail").gameObject.SetActive(true);
			ContinueDialog.SetActive(true);
			WinTextPanel.SetActive(false);
			FailText.SetActive(true);
			isStarted = true;
			maxTimer = Time.realtimeSinceStartup + MAX_TIMER_TIME;
		}
		else{
			CompleteDialog.SetActive(true);
			float earnedCoins = 0;
			if(PreferenceManager.GetLevelCompleteStatus(Constant.CURRENT_EP,Constant.CURRENT_LVL) == 0){
				earnedCoins = (Score * Constant.CURRENT_LVL + BossScore) * ScoreToCoinsMod;
				earnedCoins = Mathf.Ceil(earnedCoins);
				PreferenceManager.addCoins((int)earnedCoins);
				PreferenceManager.addCash((int)(earnedCoins * CoinsToCashMod));
			}
			PreferenceManager.SaveLevelComplete(Constant.CURRENT_EP, Constant.CURRENT_LVL, Stars);
			if(Constant.CURRENT_LVL == 10 && Constant.CURRENT_EP < 5)
			{
				UpgradeAttributesOnEpisodeComplete(Constant.CURRENT_EP);
				PreferenceManager.SaveEpisodeCompleted(Constant.CURRENT_EP);
				PreferenceManager.SaveEpisodeUnlocked(Constant.CURRENT_EP + 1);
				Constant.CURRENT_EP++;
			}
			for(int i = 0 ; i < Stars; i++){
				StarsPanel.transform.FindChild("Star"+(i+1)).GetComponent<tk2dSprite>().spriteId = StarsPanel.transform.GetChild(i).GetComponent<tk2dSprite>().GetSpriteIdByName("medal-gold");
			}
			WinTextPanel.transform.FindChild("BossScoreValue").GetComponent<TextMesh>().text = BossScore + "";
			WinTextPanel.transform.FindChild("HealthValue").GetComponent<TextMesh>().text = PlayerHealth + "";
			WinTextPanel.transform.FindChild("EnemyKilledValue").GetComponent<TextMesh>().text = Score + "";
			WinTextPanel.transform.FindChild("TotalValue").GetComponent<TextMesh>().text = earnedCoins + "";
			WinTextPanel.transform.FindChild("CashWonValue").GetComponent<TextMesh>().text = (int)(earnedCoins * CoinsToCashMod) + "";
		}
		
		if(PreferenceManager.GetLevelCompleteScreenCounter() % 3 == 0)
		{
			if(!PreferenceManager.GetHasRatedUs() || !PreferenceManager.GetHasLikedFB())
			{
				transform.FindChild("ButtonsLevelFail").gameObject.SetActive(false);
				transform.FindChild("ButtonsLevelComplete").gameObject.SetActive(false);
				transform.FindChild("ButtonsRateUs").gameObject.SetActive(true);
				if(PreferenceManager.GetHasRatedUs()){
					transform.FindChild("ButtonsRateUs").FindChild("BtnRateUs").GetComponent<tk2dSprite>().color = new Color(0.4235294f,0.4235294f,0.4235294f,255f);
					transform.FindChild("ButtonsRateUs").FindChild("BtnRateUs").GetComponent<tk2dButton>().enabled = false;
				}

				if(PreferenceManager.GetHasLikedFB())
				{
					transform.FindChild("ButtonsRateUs").FindChild("BtnFacebook").GetComponent<tk2dSprite>().color = new Color(0.4235294f,0.4235294f,0.4235294f,255f);
					transform.FindChild("ButtonsRateUs").FindChild("BtnFacebook").GetComponent<tk2dButton>().enabled = false;
				}
				
			}
		}
	}
	
	private void logFlurryLevelStatus(bool isWon)
	{
		Dictionary<string, string> articleParams = new Dictionary<string, string>();
		articleParams.Add (FlurryManager.LevelStatus, isWon?"true" : "false");
		Constant.getFlurryManager().logEvent(
			"Ep"+Constant.CURRENT_EP+"Lvl"+Constant.CURRENT_LVL, articleParams);
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		if(!isWon && isStarted && !timerPaused){
			
			if(Time.realtimeSinceStartup >= maxTimer){
				ContinueDialog.SetActive(false);
				return;
			}
			
			if(!timerPaused){
				timeLeft = maxTimer - Time.realtimeSinceStartup;
			}
			
			TimerText.text = Mathf.Round(timeLeft) + "";
		}
	}
	
	public void onNextPressed(){
		Constant.CURRENT_LVL++;
		if(Constant.CURRENT_LVL > Constant.LEVEL_PER_EPISODE)
		{
			Constant.CURRENT_LVL = 1;
		}
		Constant.resumeGame();
		Application.LoadLevel("SceneEpiSelect");
	}
	
	public void onRetryPressed(){
		transform.FindChild("BGWait").gameObject.SetActive(true);
		transform.parent.gameObject.GetComponent<PlayerControlScript>().disableCollider();
		transform.parent.gameObject.GetComponent<PlayerControlScript>().Relife();
		Debug.LogError (" ___________  " + Constant.CURRENT_EP);
		Constant.resumeGame();
		Invoke ("LoadEpisode", 1f);
	}
	IEnumerator delayedLoad(){
		yield return new WaitForSeconds(1f);
		LoadEpisode();
	}
	public void LoadEpisode(){
		Application.LoadLevel("IntermediateScene");
	}

	
	public void onNextMissionPressed(){
		Constant.CURRENT_LVL++;
		if(Constant.CURRENT_LVL > Constant.LEVEL_PER_EPISODE)
		{
			Constant.CURRENT_LVL = 1;
		}
		transform.FindChild("BGWait").gameObject.SetActive(true);
		transform.parent.gameObject.GetComponent<PlayerControlScript>().Relife();
		Constant.resumeGame();
		Constant.ShowStoreOnMain = true;
		Constant.selectedView = Constant.CurrentView.UPGRADES;
		Invoke ("loadLevel", 2.0f);
	}
	
	public void onMainMenuPressed(){
		transform.FindChild("BGWait").gameObject.SetActive(true);
		transform.parent.gameObject.GetComponent<PlayerControlScript>().Relife();
		Constant.resumeGame();
		Invoke ("loadLevel", 2.0f);
	}
	
	void loadLevel(){
		Application.LoadLevel("UIMain");
	}
	
	public void relifeUnit(){
		transform.parent.gameObject.GetComponent<PlayerControlScript>().Relife();
	}
	
	public void FaceBookLikeBtnPressed()
	{
		
		if(!PreferenceManager.GetHasLikedFB())
		{
			PreferenceManager.addCash(Constant.FB_LIKE_CASH_REWARD);	
			PreferenceManager.SetHasLikedFB();
		}
		Application.OpenURL("https://www.facebook.com/examplestudio");
	}
	
	public void RateUsButtonPressed()
	{
		if(!PreferenceManager.GetHasRatedUs())
		{
			PreferenceManager.addCash(Constant.RATE_US_CASH_REWARD);	
			PreferenceManager.SetHasRatedUs();
		}
		Application.OpenURL(Constant.APP_URL);
	}
	
	public void SkipRateUsBtnPressed()
	{
		transform.FindChild("ButtonsRateUs").gameObject.SetActive(false);
		if(!isWon){	
			transform.FindChild("ButtonsLevelFail").gameObject.SetActive(true);
		}
		else{
			transform.FindChild("ButtonsLevelComplete").gameObject.SetActive(true);
		}
	}
	
	public void onContinuePressed(){
		timerPaused = true;
		InAppHandler.Purchase_Continue();
	}
	
	void continuePurchased()
	{
		ContinueDialog.SetActive(false);
		transform.parent.gameObject.GetComponent<PlayerControlScript>().Relife();
		Constant.resumeGame();
		this.Recycle();
		print("Continue purchased");
		transform.parent.GetComponent<PlayerControlScript>().isLevelCompleteFailShown = false;
	}
	
	public void OnCloseButtonPressed(){
		ContinueDialog.SetActive(false);
	}
	


	public void UpgradeAttributesOnEpisodeComplete(int epNumber){
		
		if(!PreferenceManager.getEpisodeCompleted(epNumber))
		{
		switch(epNumber)
		{
		case 1:
			PreferenceManager.SetUpgradeBought("Health", 3);
			break;
		case 2:
			PreferenceManager.SetUpgradeBought("Regeneration", 3);
			break;
		case 3:
			PreferenceManager.SetUpgradeBought("FireSpeed", 3);
			break;
		case 4:
			PreferenceManager.SetUpgradeBought("Regeneration", 3);
			break;
		}
		}
	}
	void OnEnable()
	{
		InAppHandler.ContinuePurchased += continuePurchased;
#if UNITY_ANDROID
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
#endif
		Constant.IS_LEVEL_COMPLETE_SCREEN_ACTIVE = true;
	}
	
	// Unsubscribe.
	void OnDisable()
	{
		InAppHandler.ContinuePurchased -= continuePurchased;
#if UNITY_ANDROID
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
#endif
		Constant.IS_LEVEL_COMPLETE_SCREEN_ACTIVE = false;

		
	}
	
	
	private void purchaseFailedEvent( string error )
	{
		maxTimer = Time.realtimeSinceStartup + timeLeft;
		timerPaused = false;
	}



}
