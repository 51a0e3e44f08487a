/*
 * Launches player bombs from pooled PlayerBomb instances. triggerOn stores the prefab and pattern
 * and schedules Fire, which spawns one growing radius bomb or two line bombs at the parent's local
 * position. Fire never reschedules itself, so each trigger gives one launch, and triggerOff
 * cancels a launch that is still pending.
 */
using UnityEngine;

public class Bomb : MonoBehaviour 
{
    public PlayerBomb bulletPrefab;
    public Constant.Bomb_Type mBulletPattern = Constant.Bomb_Type.STRAIGHT;
	
	public bool isTriggerOn = false;
        
    public void triggerOn( Constant.Bomb_Type pBulletPattern, PlayerBomb pPlayerBullet)
	{
		bulletPrefab = pPlayerBullet;
		mBulletPattern = pBulletPattern;
		isTriggerOn = true;
		Invoke("Fire",0);
	}
	
	public void triggerOn()
	{
		isTriggerOn = true;
		Invoke("Fire",1);
	}
	
	public void triggerOff()
	{
		isTriggerOn = false;
		CancelInvoke("Fire");
	}
	
    void Fire()
    {
		
        switch(mBulletPattern)
        {
		case Constant.Bomb_Type.RADIUS:
			radiusBomb();
			break;
		case Constant.Bomb_Type.STRAIGHT:
			lineBomb();
			break;
		}
    }
	
	void radiusBomb()
    {
		PlayerBomb newBullet;
		newBullet = ObjectPool.Spawn<PlayerBomb>(this.bulletPrefab, this.gameObject.transform.parent.localPosition);
		newBullet.startRadiusShot();
		print("******* Firing radius bomb");
    }
	void lineBomb()
    {
		for(int i = 0 ; i < 2 ; i ++){
			PlayerBomb newBullet;
			newBullet = ObjectPool.Spawn<PlayerBomb>(this.bulletPrefab, this.gameObject.transform.parent.localPosition);
			// i = 0 gives 90 degrees and i = 1 gives 270, so the two line bombs leave in opposite
			// directions.
			newBullet.startLineShot((float)( i * 180 ) + 90);
		}
		print("******* Firing LINEEEE bomb");
    }
	
}
