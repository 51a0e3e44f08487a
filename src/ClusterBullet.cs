/*
 * A projectile that moves by (0, BulletSpeed) in local space at each frame end until ExplosionTime
 * has passed, then spawns pooled PlayerBullets and returns itself to the pool. setAngleAndShoot
 * must be called first, because it supplies the ClusterDTO that the explosion reads. Each spawned
 * bullet copies this bullet's isPlayerBullet flag and curves toward a fixed y: 1300 for player
 * bullets and -500 otherwise.
 */
using UnityEngine;
using System.Collections;

public class ClusterBullet : Entity {
	[SerializeField]
	private PlayerBullet BulletPrefab;
	private ClusterDTO ClusterInfo;
	public bool isPlayerBullet;
	private float invertMultiplier = 0;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void setAngleAndShoot(ClusterDTO pDTO){
		ClusterInfo = pDTO;
		StartCoroutine(shoot(0,ClusterInfo.BulletSpeed));
		Invoke("shootItems",ClusterInfo.ExplosionTime);
	}
	
	public void shootItems(){
		clusterExplode();
		ObjectPoolExtensions.Recycle(this);
	}
	
	IEnumerator shoot(float pX, float pY){
		while(true){
			yield return new WaitForEndOfFrame();
			// The step is a fixed amount per frame and is not scaled by frame time.
			gameObject.transform.Translate(new Vector3(pX, pY, 0));
		}
	}
	
	private void clusterExplode(){
		float divBy2 = ClusterInfo.ClusterCount;
		divBy2 += ClusterInfo.ClusterCount % 2 == 0 ? 0:1;
		Vector2 currPos = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y);
		Vector2 targetPos,controlPos ;
		PlayerBullet temp;
		float width = 50 ;	//bullet width not sending any other than width 50  
		float xPos = width * divBy2; //starting pos		
		float invert = isPlayerBullet?1300:-500;// position to hit or off screen
		
		// Each pass fires a mirrored pair whose control points sit on either side at the midpoint
		// height and step inward by width, so both curves return to the starting x. For example,
		// ClusterCount 5 rounds up to 6, xPos is 300, and three pairs bow out by 300, 250 and 200.
		for(int index = 0; index < divBy2/2 ;index ++){
			temp = getBullet(gameObject.transform.position);
			targetPos = new Vector2(currPos.x,  invert);
			controlPos = new Vector2(currPos.x + xPos - width * index, (currPos.y + targetPos.y)/2);
			temp.setCurveAndShoot(currPos, controlPos, targetPos, ClusterInfo.ClusterSpeed);
				
			temp = getBullet(gameObject.transform.position);
			targetPos = new Vector2(currPos.x,  invert);
			controlPos = new Vector2(currPos.x - xPos+ width * index, (currPos.y + targetPos.y)/2);
			temp.setCurveAndShoot(currPos, controlPos, targetPos, ClusterInfo.ClusterSpeed);
		}
	}
	
	private void circularFire(){
		float count = ClusterInfo.ClusterCount;
		float angle = 360/count;
		for(int bullets = 0;bullets < count; bullets++){
			PlayerBullet temp  = getBullet(gameObject.transform.position);
			temp.setAngleAndShoot(ClusterInfo.ClusterSpeed, bullets*angle);
		}
	}
	
	private PlayerBullet getBullet(Vector3 posVect){
		PlayerBullet bullet = (PlayerBullet)ObjectPool.Spawn(BulletPrefab, posVect);
		bullet.isPlayerBullet = isPlayerBullet;
		return bullet;
	}
}
