/*
 * Slides a top bar in and out by playing one animation clip forward or in reverse, swapping the
 * arrow sprite to match, and handles the bar's buttons.
 */
using UnityEngine;
public class TopBar : MonoBehaviour {

    /// <summary>
    /// Starts true, so the first press hides the bar.
    /// </summary>
    private bool isTopBarVisible = true;
    private bool isMute = false;
    public tk2dSprite slideInButton;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnSlideInButtonPressed()
    {
        if (!isTopBarVisible)
        {
            gameObject.animation["TopBarSlideIn"].time = 0f;
            gameObject.animation["TopBarSlideIn"].speed = 1f;
            gameObject.animation.Play();
            isTopBarVisible = true;
            slideInButton.spriteId = slideInButton.GetSpriteIdByName("multi-buttons-bg_arrow_right");
        }
        else
        {
            // Plays the slide-in clip backwards from time 0.8 toward 0, which hides the bar using
            // the same clip that shows it.
            gameObject.animation["TopBarSlideIn"].time = 0.8f;
            gameObject.animation["TopBarSlideIn"].speed = -1f;
            gameObject.animation.Play();
            isTopBarVisible = false;
            slideInButton.spriteId = slideInButton.GetSpriteIdByName("multi-buttons-bg_arrow_left");
        }
    }

    public void OnHelpButtonPressed()
    {
        
    }
    
    public void OnFaceBookButtonPressed()
    {
        // The cash reward is given only once because the saved flag is checked first; the page
        // still opens on every press.
        if (!PreferenceManager.GetHasLikedFB())
        {
            PreferenceManager.addCash(Constant.FB_LIKE_CASH_REWARD);
            PreferenceManager.SetHasLikedFB();
        }
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }

    public void OnCloseButtonPressed()
    {
        // The close button starts the ad-removal purchase rather than hiding anything.
        InAppHandler.Purchase_AdRemoval();
    }

    public void OnMuteButtonPressed()
    {
        Constant.handleSound();
    }
}
