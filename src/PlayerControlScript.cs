/*
 * Turns single-finger touch into player movement and shows the end-of-level screen. A touch start
 * records the point and, when it hits the player, calls setMovement with (0, TOUCH_MOVEUP). Each
 * drag passes only the change since the last point, so the ship follows the finger's motion
 * instead of jumping to it. All touch handling is skipped while paused.
 */
using UnityEngine;

public class PlayerControlScript : TouchHandler {

	const int MOVEMENT_TYPE = 1;
    const float MOVE_SPEED = 100f;
    float touchX;
    float touchY;
    float offsetX;
    float offsetY;
	const float TOUCH_MOVEUP = 75f;
    public GameObject LevelCompleteFail;
    public bool isLevelCompleteFailShown;
    public bool isWon;
    GameObject touchedGameObject;

    [SerializeField]
    PlayerEntity Player;

    void Start()
    {
        //reset enemy count
        Constant.GroundEnemyCount = 0f;
        Constant.EnemyDeathCount = 0f;
        Input.multiTouchEnabled = false;
        GameObject wh = GameObject.Find("WormHole");
        if (wh != null)
        {
            iTween.ScaleTo(wh, new Vector3(1, 1, 1), 240f);
        }
    }

    void Update()
    {
        // Reapplied every frame, so any other change to timeScale lasts at most one frame unless
        // it goes through Constant.GAME_TIMESCALE.
        Time.timeScale = Constant.GAME_TIMESCALE;
    }



	protected override void OnTouchStart( Vector3 tapPosition, ScreenTouchType touchType )
	{
		if(Constant.isPaused())
			return;
		
		touchedGameObject = GetTouchedGameObj(tapPosition);
        touchX = tapPosition.x;
        touchY = tapPosition.y;
		
		if(touchedGameObject != null && touchedGameObject.tag.Equals(Constant.TAG_PLAYER))
		{
			Player.setMovement( 0, TOUCH_MOVEUP);
		}
	}

	protected override void OnTouchMoved( Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType )
	{
		if(Constant.isPaused())
			return;
		touchedGameObject = null;
		movePlayer(tapPosition);
	}

	protected override void OnTouchEnd( Vector3 tapPosition, float duration, ScreenTouchType touchType )
	{
		if(Constant.isPaused())
			return;
		touchedGameObject = null;
	}

    private void movePlayer(Vector3 posVect)
    {
        float newTouchX = posVect.x;
        float newTouchY = posVect.y;
        // From (200, 300) to (215, 290) gives offsets (15, -10); storing the new point makes the
        // next drag relative to it.
        offsetX = newTouchX - touchX;
        offsetY = newTouchY - touchY;
        Player.setMovement(offsetX, offsetY);
        touchX = newTouchX;
        touchY = newTouchY;
    }

    public void showLevelFailCompleteScreen()
    {
        // The flag makes the result screen appear once even if this is called repeatedly; it is
        // never cleared here.
        if (!isLevelCompleteFailShown)
        {
            isLevelCompleteFailShown = true;
            Constant.pauseGame();
            GameObject mLevelCompleteFailObj = (GameObject)Instantiate(LevelCompleteFail);
            mLevelCompleteFailObj.transform.parent = transform;
            mLevelCompleteFailObj.transform.localPosition = new Vector3(0, 0, -100);

            mLevelCompleteFailObj.GetComponent<LevelCompleteScript>().setValues(isWon , Constant.getStars(),
                Constant.getScore(), Constant.getBossScore(), Constant.getPlayerHealth());
        }
    }

    public void Relife()
    {
        // Restores health only; the shown flag and pause state are left as they are.
        Player.gameObject.GetComponent<PlayerCollisionScript>().resetHealth();
    }

	public void disableCollider() {
		Player.collider.enabled = false;
	}

}
