/*
 * Drives a boss tank's cannons. Each OnTriggerBoss call steps through a six-step gun pattern in
 * switchStates. After a set number of calls it switches every active cannon on at once through
 * fireAll, then switches them all off four calls later. startBoss either sets the object up as a
 * non-boss, or deactivates cannons by difficulty and subscribes onDestoryPart to part destruction.
 * When the gun count reaches zero, onDestoryPart plays an explosion sequence. setGunTrigger skips
 * deactivated cannons, so the difficulty choice limits every later pattern.
 */
using UnityEngine;
using System.Collections;
using com.ootii.Messages;

public class BossScript : BaseBossScript
{
    /// <summary>
    /// Length of the pattern cycle: OnTriggerBoss passes i modulo this to switchStates, where steps
    /// 0–4 act and step 5 falls to the default and changes nothing.
    /// </summary>
    private const int TOTAL_WAYPOINTS = 6;
    /// <summary>
    /// OnTriggerBoss calls counted while every gun is firing before fireAll(false) switches them
    /// off.
    /// </summary>
    private const int STOP_FIRE_ALL_COUNT = 4;
    /// <summary>
    /// Starting threshold for jj, and the value it is reset to once it drops to 4 or below.
    /// </summary>
    private const int FIREALLCOUNT_INIT = 7;
    private const int FIREALLCOUNT_RESET = 4;

    /// <summary>
    /// Threshold jj must reach before all guns fire. It is decremented after each fire-all, so the
    /// thresholds run 7, 6, 5, then back to 7.
    /// </summary>
    private int CURRENTFIREALLCOUNT = FIREALLCOUNT_INIT;

    [SerializeField]
    private Cannon Barrel;
    [SerializeField]
    private Cannon BackLeft;
    [SerializeField]
    private Cannon BackRight;
    [SerializeField]
    private Cannon MidLeft;
    [SerializeField]
    private Cannon MidRight;
    [SerializeField]
    private Cannon FrontLeft;
    [SerializeField]
    private Cannon FrontRight;
    [SerializeField]
    private Cannon FrontMidLeft;
    [SerializeField]
    private Cannon FrontMidRight;
    [SerializeField]
    private tk2dSprite ShadowSprite;

    public GameObject Laser;

    /// <summary>
    /// Total OnTriggerBoss calls, used only modulo TOTAL_WAYPOINTS.
    /// </summary>
    private int i = 0;
    /// <summary>
    /// Calls counted while not in fire-all mode, reset to 0 when fire-all starts.
    /// </summary>
    private int jj = 0;
    private int fireAllCount = 0;
    public bool isBoss = true;
	/// <summary>
	/// True while all guns are on, and switchStates does nothing while it is set.
	/// </summary>
	private bool hasFiredAll = false;

	// Use this for initialization
	void Start () {
        // Start always takes the non-boss path, where the difficulty arguments are not read.
        startBoss(false, 8, 0);
	}

    public void startBoss(bool BossFlag, int BossDifficultyLevel, int UnitDifficultyLevel)
    {
        if (!BossFlag)
        {
            // The coroutine never ends by itself: it wakes the rigidbody at the end of every frame
            // until the object is disabled or destroyed.
            StartCoroutine(wakeRigidBody());
            gameObject.transform.collider.enabled = true;
            isBoss = false;
        }
        else
        {
            // Cannons are deactivated here before setBossGunCount runs.
            setBossDifficulty(BossDifficultyLevel);
            setBossGunCount();
            BossGunCount--;
            print("boss has : " + BossGunCount);
            // Subscribed only on the boss path; OnDestroy removes it either way.
            TankPartCollision.onPartDestroyedEvent += onDestoryPart;
        }
    }

    /// <summary>
    /// Levels 1–2 enable MidLeft; 3–4 also MidRight and Barrel; 5–6 add the front pair; 7–9 use the
    /// back, mid and barrel guns with no front pair; other levels enable nothing. It calls
    /// triggerOn directly, without setGunTrigger's active check.
    /// </summary>
    private void enableWeapons(int pLevelNumber)
    {
        switch (pLevelNumber)
        {
            case 1:
            case 2:
                MidLeft.triggerOn();
                break;
            case 3:
            case 4:
                MidLeft.triggerOn();
                MidRight.triggerOn();
                Barrel.triggerOn();
                break;
            case 5:
            case 6:
                MidLeft.triggerOn();
                MidRight.triggerOn();
                Barrel.triggerOn();
                FrontRight.triggerOn();
                FrontLeft.triggerOn();
                break;
            case 7:
            case 8:
            case 9:
                BackLeft.triggerOn();
                BackRight.triggerOn();
                MidLeft.triggerOn();
                MidRight.triggerOn();
                Barrel.triggerOn();
                break;
            default:
                break;
        }
    }
	
	void Update () {	
	}

    IEnumerator wakeRigidBody()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            gameObject.rigidbody.WakeUp();
        }
    }

    public void OnTriggerBoss()
    {
        // The pattern step runs before the fire-all check, so on the call that starts fire-all the
        // step is applied first and then overridden.
        switchStates(i % TOTAL_WAYPOINTS);
        i++;
        if (hasFiredAll)
        {
            // If fire-all starts on call N, calls N+1 to N+4 raise this to 4, and call N+4
            // switches everything off.
            fireAllCount++;
            if (fireAllCount >= STOP_FIRE_ALL_COUNT)
            {
                fireAllCount = 0;
                fireAll(false);
            }
        }
        else if (jj >= CURRENTFIREALLCOUNT)
        {
            CURRENTFIREALLCOUNT--;
            // Example: jj is checked against 7 and the threshold becomes 6, then 5; the next
            // decrement gives 4, which is reset to 7.
            CURRENTFIREALLCOUNT = (CURRENTFIREALLCOUNT <= 4) ? FIREALLCOUNT_INIT : CURRENTFIREALLCOUNT;
            fireAll(true);
            jj = 0;
        }
        else
        {
            jj++;
        }
    }

    private void fireAll(bool flag)
    {
        // Set first, so switchStates stays blocked as soon as fire-all begins.
        hasFiredAll = flag;
        if (flag)
        {
            // The laser is shown only if the Barrel's object is active.
            if (setGunTrigger(Barrel, true))
            {
                setLaserVisibility(true);
            }
        }
        else
        {
            // Turning off calls Barrel.triggerOff directly, whether or not its object is active.
            Barrel.triggerOff();
            setLaserVisibility(false);
        }
        setGunTrigger(BackLeft, flag);
        setGunTrigger(BackRight, flag);
        setGunTrigger(MidLeft, flag);
        setGunTrigger(MidRight, flag);
        setGunTrigger(FrontLeft, flag);
        setGunTrigger(FrontRight, flag);
        setGunTrigger(FrontMidLeft, flag);
        setGunTrigger(FrontMidRight, flag);
    }

    /// <summary>
    /// The parameter i hides the field. Step 0 turns the barrel and laser off and the mid and front
    /// pairs on, 1 the back pair on, 2 the front-mid pair on, 3 the mid and front-mid pairs off,
    /// and 4 the back pair off and the barrel on. The front pair is left on through steps 1–5.
    /// </summary>
    private void switchStates(int i)
    {
		if (hasFiredAll) {
			return;
		}
        switch (i)
        {
            case 0:
                Barrel.triggerOff();
                setLaserVisibility(false);
                setGunTrigger(MidLeft, true);
                setGunTrigger(MidRight, true);
                setGunTrigger(FrontLeft, true);
                setGunTrigger(FrontRight, true);
                break;
            case 1:
                setGunTrigger(BackLeft, true);
                setGunTrigger(BackRight, true);
                break;
            case 2:
                setGunTrigger(FrontMidLeft, true);
                setGunTrigger(FrontMidRight, true);
                break;
            case 3:
                setGunTrigger(MidLeft, false);
                setGunTrigger(MidRight, false);
                setGunTrigger(FrontMidLeft, false);
                setGunTrigger(FrontMidRight, false);
                break;
            case 4:
                setGunTrigger(BackLeft, false);
                setGunTrigger(BackRight, false);
                if (setGunTrigger(Barrel, true))
                {
                    setLaserVisibility(true);
                }
                break;
            default:
                break;
        }
    }

    public void setLaserVisibility(bool flag)
    {
        if (Laser != null)
        {
            Laser.SetActive(flag);
        }
    }

    /// <summary>
    /// Deactivates cannon objects. Levels 1–3 keep only Barrel and the back pair; 4–6 also keep the
    /// mid pair; 7–9 also keep the front-mid pair; 10 and unmatched levels keep all.
    /// </summary>
    private void setBossDifficulty(int pLevel)
    {
        switch (pLevel)
        {
            case 1:
            case 2:
            case 3:
                MidLeft.gameObject.SetActive(false);
                MidRight.gameObject.SetActive(false);
                FrontLeft.gameObject.SetActive(false);
                FrontRight.gameObject.SetActive(false);
                FrontMidLeft.gameObject.SetActive(false);
                FrontMidRight.gameObject.SetActive(false);
                break;
            case 4:
            case 5:
            case 6:
                FrontLeft.gameObject.SetActive(false);
                FrontRight.gameObject.SetActive(false);
                FrontMidLeft.gameObject.SetActive(false);
                FrontMidRight.gameObject.SetActive(false);
                break;
            case 7:
            case 8:
            case 9:
                FrontLeft.gameObject.SetActive(false);
                FrontRight.gameObject.SetActive(false);
                break;
            case 10:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns whether the cannon's own object is active (activeSelf). Turning on is skipped if the
    /// gun is already triggered; turning off always calls triggerOff.
    /// </summary>
    private bool setGunTrigger(Cannon mGun, bool isOn)
    {
        if (mGun.gameObject.activeSelf)
        {
            if (isOn)
            {
                if (!mGun.isTriggerOn)
                {
                    mGun.triggerOn();
                }
            }
            else
            {
                mGun.triggerOff();
            }
            return true;
        }
        return false;
    }

    public void onDestoryPart()
    {
        // Each destroyed part lowers the count by one, and the end sequence starts once it is at
        // or below zero.
        BossGunCount--;
        if (BossGunCount <= 0)
        {
            Constant.getSoundManager().playSound(Constant.Sounds.BOSSEXPLODE);
            StartCoroutine(blastAnimations());
            print("************ LEVEL COMPLETE ********************");
            // Invoke looks up onLevelComplete by name on this component and calls it 2 seconds
            // later.
            Invoke("onLevelComplete", 2.0f);

        }
    }

    /// <summary>
    /// Four blasts are played, each after setting blastOffset. The last comes 0.6 seconds in, and
    /// the object is deactivated at 2.4 seconds, after onLevelComplete's 2-second call.
    /// </summary>
    IEnumerator blastAnimations()
    {
        yield return new WaitForSeconds(0.2f);
        blastOffset = new Vector3(60, 50, 0);
        playBlast();
        yield return new WaitForSeconds(0.2f);
        blastOffset = new Vector3(-70, 40, 0);
        playBlast();
        yield return new WaitForSeconds(0.1f);
        blastOffset = new Vector3(-40, -60, 0);
        playBlast();
        yield return new WaitForSeconds(0.1f);
        blastOffset = new Vector3(50, -70, 0);
        playBlast();
        yield return new WaitForSeconds(1.8f);
        gameObject.SetActive(false);
    }
    void OnDestroy()
    {
        // The event is accessed through the type, so it is static; removing the handler stops it
        // from calling this destroyed boss.
        TankPartCollision.onPartDestroyedEvent -= onDestoryPart;
    }
}
