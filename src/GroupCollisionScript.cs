/*
 * Reports player-bullet hits on one boss part through the static onBulletHit event, which is
 * shared by every instance and passes this part's PartId and the bullet's DAMAGE. It also damages
 * the player while the two overlap. Bullet hits are handled only when this object has a rigidbody,
 * and Update keeps that rigidbody awake.
 */
using UnityEngine;

public class GroupCollisionScript : MonoBehaviour {
	public Constant.Boss3Parts PartId;
	public static event System.Action< Constant.Boss3Parts, float > onBulletHit;
	public HitAnimationHandler hitAnimationPrefab;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject.rigidbody != null)
		{
			gameObject.rigidbody.WakeUp();
		}
	
	}
	public void OnTriggerEnter(Collider colObject)
	{
		if(gameObject.rigidbody != null)
		{
			
			PlayerBullet playerbullet = colObject.gameObject.GetComponent<PlayerBullet>();
			if(playerbullet!=null && playerbullet.isPlayerBullet)
			{
				
				if( hitAnimationPrefab != null ) {
					Constant.getSoundManager().playSound(Constant.Sounds.PLAYERHIT);
					GameObject hitAnimation = ObjectPool.Spawn( hitAnimationPrefab, colObject.transform.position ).gameObject;
					hitAnimation.transform.Translate(0,0,-0.5f);
				}

				// Laser bullets stay alive after a hit, and every other bullet goes back to the
				// pool.
				if(!playerbullet.isLaser)
					colObject.gameObject.GetComponent<PlayerBullet>().Recycle();

				if(onBulletHit!=null)
				{
					onBulletHit(PartId, playerbullet.DAMAGE);
				}
					
			}
		}
	}
	
	
	public void OnTriggerStay(Collider colObject)
	{
		//Collision With player 
		if(colObject.gameObject.tag.Equals(Constant.TAG_PLAYER))
		{
			print("colliding with GROUP PART");
			PlayerCollisionScript col = colObject.gameObject.GetComponent<PlayerCollisionScript>();
			// OnTriggerStay runs every physics step, so contact costs 1 damage per step rather
			// than once per touch.
			col.damagePlayer(1);
		}
		
	}
}
