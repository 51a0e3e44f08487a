using UnityEngine;
using DTO;

public class PickUpManager : MonoBehaviour {

    public PickUpScript mPickUpPrefab;
    public Vector3 positionTopLeft;
    public Vector3 positionTopMiddle;
    int count;
    GameObject bonusText;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void showPickUp()
    {
        // rangeLimit is always 1, so the switch always takes the case whose PICK_UP value is 1.
        int rangeLimit = 1;
        PickUpScript pickUp = (PickUpScript)Instantiate(mPickUpPrefab, transform.position, Quaternion.identity);
        if(Constant.IS_TUTORIAL_ACTIVE)
        {
            // The text is kept once found, as the tag lookup misses it once the pickup it rides is
            // taken. With no active BonusText at the first pickup, the lookup gives null and this throws.
            if(bonusText == null)
                bonusText = GameObject.FindGameObjectWithTag("BonusText");
            bonusText.SetActive(true);
            bonusText.transform.localPosition = pickUp.transform.localPosition;
            bonusText.transform.parent = pickUp.transform;
        }
        switch ((Constant.PICK_UP)rangeLimit)
        {
            case Constant.PICK_UP.BULLET_COUNT:
                pickUp.mPickUp = new Pickup(Constant.PICK_UP.BULLET_COUNT, 1);
                break;
            case Constant.PICK_UP.BULLET_SPEED:
                pickUp.mPickUp = new Pickup(Constant.PICK_UP.BULLET_SPEED, 2);
                break;
            case Constant.PICK_UP.FIRE_PATTERN:
                // The int Random.Range excludes its upper bound, so the pattern value is 0 to 5.
                pickUp.mPickUp = new Pickup(Constant.PICK_UP.FIRE_PATTERN, Random.Range(0, 6));
                break;
            case Constant.PICK_UP.RATE_OF_FIRE:
                pickUp.mPickUp = new Pickup(Constant.PICK_UP.RATE_OF_FIRE, 2);
                break;
            case Constant.PICK_UP.WAVE_MAGNITUDE:
                pickUp.mPickUp = new Pickup(Constant.PICK_UP.BULLET_COUNT, 1);
                break;
            case Constant.PICK_UP.HEALTH_REFILL:
                pickUp.mPickUp = new Pickup(Constant.PICK_UP.BULLET_COUNT, 1);
                break;
        }

        // Each call schedules the next one, so a single call keeps spawning pickups every 5
        // seconds until the component is disabled or destroyed.
        Invoke("showPickUp", 5.0f);
        count++;
    }


}
