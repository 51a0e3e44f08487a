/*
 * Controls the main menu. It moves between the start, episode-select and store screens by playing
 * animation clips on this object, and keeps currentScreen so Escape can step back one level. It
 * also shows the in-app purchase view, sets up ads and shifts panels when ads are removed. Cash
 * and coin labels are refreshed through StoreMain whenever purchase events arrive.
 */
using UnityEngine;

public class UIMainMenu : MonoBehaviour {


    public StoreMain storeView;
    public GameObject EpisodeTitle;
    public GameObject LevelPanel;
    public GameObject EpisodePanel;
    public GameObject EpisodeBars;
    public GameObject InAppView;
    public string[] EpisodeNames;
    public Transform CharacterButtonsPanel;
    public Transform BottomBar;

    /// <summary>
    /// Captured in Start, so RemoveAds always offsets from the original height; repeated calls give
    /// the same position instead of moving further down.
    /// </summary>
    public Vector3 CharacterButtonsPanelStartPosition;
    public Vector3 BottomBarStartPosition;   

    public DailyGiftManager mDailyGiftManager;

    private int selectedEpisode = 1;

    private Screens currentScreen;
    private enum Screens
    {
        START_MAIN,
        PLAY_SCREEN,
        STORE_SCREEN
    }

    // Use this for initialization
    void Start()
    {

        if (!Constant.isGiftReceived)
        {
            mDailyGiftManager.GetDailyGift();
        }

        updateCashAndCoins();
        
        // Must run before ShowAds below, because RemoveAds reads these stored positions.
        CharacterButtonsPanelStartPosition = CharacterButtonsPanel.localPosition;
        
        BottomBarStartPosition = BottomBar.localPosition;

        Constant.SELECTED_SECONDARY_WEAPON = PreferenceManager.GetSelectedWeapon();
        if (Constant.ShowStoreOnMain)
        {
            // Opens directly on the store by placing the menu there instead of animating. The flag
            // is cleared so this happens only once.
            transform.localPosition = new Vector3(960, 0, 0);
            Constant.ShowStoreOnMain = false;
            currentScreen = Screens.STORE_SCREEN;
        }
        if (Constant.isMusicEnabled)
            Constant.pauseMenuMusic(false);
        ShowAds();
        
    }

    public void onPlayButtonPressed()
    {
        gameObject.animation["OpenSelectEpisode"].time = 0;
        gameObject.animation["OpenSelectEpisode"].speed = 1;
        gameObject.animation.Play("OpenSelectEpisode");
        currentScreen = Screens.PLAY_SCREEN;
    }

    public void onPlayButtonPressedStore()
    {
        gameObject.animation["StoreToPlayAnim"].time = 0;
        gameObject.animation["StoreToPlayAnim"].speed = 1;
        gameObject.animation.Play("StoreToPlayAnim");
        currentScreen = Screens.PLAY_SCREEN;
    }

    public void onMenuButtonPressedStore()
    {
        // Reverses the store clip from time 1 back to 0 to return to the start screen.
        gameObject.animation["OpenStoreAnim"].time = 1;
        gameObject.animation["OpenStoreAnim"].speed = -1;
        gameObject.animation.Play("OpenStoreAnim");
        currentScreen = Screens.START_MAIN;
    }
    public void onStoreButtonPressed()
    {
        gameObject.animation["OpenStoreAnim"].time = 0;
        gameObject.animation["OpenStoreAnim"].speed = 1;
        gameObject.animation.Play("OpenStoreAnim");
        storeView.resetState();
        currentScreen = Screens.STORE_SCREEN;
    }
    public void onMenuButtonPressed()
    {
        // Reverses the episode clip from time 0.5 to close episode selection.
        gameObject.animation["OpenSelectEpisode"].time = 0.5f;
        gameObject.animation["OpenSelectEpisode"].speed = -1;
        gameObject.animation.Play("OpenSelectEpisode");
        currentScreen = Screens.START_MAIN;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // An open in-app view takes the back key first; otherwise the action depends on the
            // current screen.
            if (InAppView.activeSelf)
            {
                InAppView.SetActive(false);
            }
            else
            {
                switch (currentScreen)
                {
                    case Screens.START_MAIN:
                        mDailyGiftManager.showDailyGiftOnExit();
                        // The string must match the exitApp method name; the 3 second delay leaves
                        // the gift display visible before quitting.
                        Invoke("exitApp",3f);
                        break;
                    case Screens.PLAY_SCREEN:
                        onMenuButtonPressed();
                        break;
                    case Screens.STORE_SCREEN:
                        // From the store's main panel the back key leaves the store; from a
                        // sub-panel it only returns to the store's main panel.
                        if(Constant.selectedView == Constant.CurrentView.MAIN)
                            onMenuButtonPressedStore();
                        else
                            storeView.backKeyPressed();
                        break;
                }
            }
        }
    }
    public void exitApp(){
        Application.Quit();
    }

    public void showInAppScreen()
    {
        // Hooks the view's refresh callback so purchases made there update the store's cash and
        // coin labels.
        InAppView.GetComponent<InAppScreenHandler>().UpdateCashAndCoins += new System.Action(updateCashAndCoins);
        InAppView.SetActive(true);
    }

    public void hideInAppScreen()
    {
        InAppView.SetActive(false);
    }

    public void RemoveAds()
    {
        PreferenceManager.SaveIsAdsRemoved();

        Constant.AdsRemoved = true;
        
        Constant.hideAdmob();

        CharacterButtonsPanel.localPosition = new Vector3(CharacterButtonsPanel.localPosition.x, CharacterButtonsPanelStartPosition.y - 50, CharacterButtonsPanel.localPosition.z);

        // Moves the panels 50 and 60 units below their starting heights; for example a start y of
        // 100 gives 50 for the character panel.
        BottomBar.localPosition = new Vector3(BottomBar.localPosition.x,BottomBarStartPosition.y-60,BottomBar.localPosition.z);                
    }

    public void ShowAds()
    {
        Constant.AdsRemoved = PreferenceManager.getIsAdsRemoved();
        
        if (Constant.AdsRemoved)
        {
            Constant.hideAdmob();
            
            RemoveAds();
        }
        else
        {
            Constant.initTapJoy();
			Constant.showAdmob();
            // When isLaunched is false, an interstitial is shown. Otherwise a "game_launch"
            // content placement is shown and the flag is cleared.
            if (!Constant.isLaunched)
            {
				Constant.ShowMopubInterstitial();
            }
            else
            {
                Constant.ShowPHContent("game_launch");
                Constant.isLaunched = false;
            }
        }       
    }

    public void adStatusReceived(bool adStatus)
    {                     
        if (adStatus)
            RemoveAds();
    }

    void OnEnable()
    {
        // These static events are added here and removed in OnDisable, so a disabled menu gets no
        // purchase or ad callbacks.
        InAppHandler.AdStatusRecieved += adStatusReceived;
        
        InAppHandler.CashPurchased += updateCash;

        InAppView.GetComponent<InAppScreenHandler>().UpdateCashAndCoins += new System.Action(updateCashAndCoins);
    }

    void OnDisable()
    {
        InAppHandler.CashPurchased -= updateCash;
        InAppHandler.AdStatusRecieved -= adStatusReceived;
    }

    /// <summary>
    /// The purchased amount is not used; the label is reloaded from saved cash instead.
    /// </summary>
    void updateCash(int cash)
    {
        storeView.updateCash();
    }

    private void updateCashAndCoins()
    {
        storeView.updateCoins();
        storeView.updateCash();
    }
}
