/*
 * Fires pairs of pooled SecondryEmo bullets while triggered, with one bullet parented under each
 * cannon. triggerOn finds the BulletFactory by tag, takes the bullet for the given id and its
 * pattern, and schedules Fire one second later. Fire then reschedules itself every 0.1 seconds for
 * as long as isTriggerOn holds. triggerOff only clears the flag, so a Fire that is already
 * scheduled still fires one last volley.
 */
using UnityEngine;

public class CannonSecondryEmo : MonoBehaviour
{

    public SecondryEmo Emo;
	
	BulletFactory mFactory;
	public GameObject leftCannon;
	public GameObject RightCannon;
	
	public bool isTriggerOn = false;

    public Constant.Bullet_Pattern mBulletPattern = Constant.Bullet_Pattern.FOLLOW;

    // Use this for initialization
    void Start()
    {
		mFactory = GameObject.FindGameObjectWithTag(Constant.TAGS.BULLET_FACTORY).GetComponent<BulletFactory>();
    }

	public void triggerOn( Constant.Bullet_Pattern pBulletPattern, int pPlayerBulletId)
	{
		
		mFactory = GameObject.FindGameObjectWithTag(Constant.TAGS.BULLET_FACTORY).GetComponent<BulletFactory>();
		Emo = mFactory.getSecondryEmo(pPlayerBulletId);
		mBulletPattern = Emo.MetaInfo.pattern;
		
		isTriggerOn = true;
		// The first volley comes one second after the trigger, in place of any volley still due.
		CancelInvoke("Fire");
		Invoke("Fire",1);
	}
	
	public void triggerOn()
	{
		isTriggerOn = true;
		// Cancelling first keeps a single Fire chain; without it, each call would start another
		// self-rescheduling chain and raise the fire rate.
		CancelInvoke("Fire");
		Invoke("Fire",1);
	}
	
	public void triggerOff()
	{
		isTriggerOn = false;
	}

    void Fire()
    {
		SecondryEmo newBullet = ObjectPool.Spawn<SecondryEmo>(this.Emo, this.gameObject.transform.parent.localPosition);
		newBullet.transform.parent = leftCannon.transform;
		newBullet.fire();
		
		 newBullet = ObjectPool.Spawn<SecondryEmo>(this.Emo, this.gameObject.transform.parent.localPosition);
		newBullet.transform.parent = RightCannon.transform;
		newBullet.fire();

        if(isTriggerOn)
        {
             Invoke("Fire", 0.1f);
        }
    }

    void straightFire()
    {
        SecondryEmo newBullet = ObjectPool.Spawn<SecondryEmo>(this.Emo, this.gameObject.transform.parent.localPosition);
        newBullet.setAngleAndShoot(10, 90);
    }


    void circularFire()
    {
        float totalPellet = 20;
        // With 20 pellets the step is 18 degrees, so shots leave at 0, 18 and so on up to 342,
        // forming a full ring.
        float angleStep = 360 / totalPellet;
        for (int i = 0; i < totalPellet; i++)
        {
            SecondryEmo newBullet = ObjectPool.Spawn<SecondryEmo>(this.Emo, this.gameObject.transform.parent.localPosition);
            newBullet.setAngleAndShoot(20, i * angleStep);
        }
    }

    void followFire()
    {
        // If nothing is tagged enemy, the lookup returns null and this line throws.
        GameObject Target = GameObject.FindGameObjectWithTag("enemy").gameObject;
        SecondryEmo newBullet = ObjectPool.Spawn<SecondryEmo>(this.Emo, this.gameObject.transform.parent.localPosition);
        newBullet.startFollowShot(Target);

    }

    void straightDoubleFire()
    {

        Vector3 playerPosition = this.gameObject.transform.parent.localPosition;

        // The pair starts 10 units left and 5 units right of the parent, and both shots head
        // straight up at speed 10.
        SecondryEmo newBullet = ObjectPool.Spawn<SecondryEmo>(this.Emo, new Vector3(playerPosition.x - 10, playerPosition.y, playerPosition.z));
        newBullet.setAngleAndShoot(10, 90);

        newBullet = ObjectPool.Spawn<SecondryEmo>(this.Emo, new Vector3(playerPosition.x + 5, playerPosition.y, playerPosition.z));
        newBullet.setAngleAndShoot(10, 90);
    }
}
