/*
 * A pooled secondary bullet with two modes. It either moves by a fixed step each frame until it
 * leaves the 480 by 800 area and is recycled, or it chases a target by recomputing its horizontal
 * speed every frame. Setting MetaInfo also sets the sprite by name.
 */
using UnityEngine;
using System.Collections;

public class SecondryEmo : Entity
{

    const float X_SPEED = 15.0f;
    const float Y_SPEED = 10.0f;


    GameObject TargetPlane;

    private DTO.BulletMetaInfo metaInfo;

    // Use this for initialization
    void Start()
    {
		fire();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setAngleAndShoot(float pSpeed, float pAngle)
    {
        // For example, speed 10 at 90 degrees gives x of about 0 and y = 10, so the bullet moves
        // 10 units straight up per frame.
        float radians = ((float)pAngle) * Mathf.Deg2Rad;
        float x = pSpeed * Mathf.Cos(radians);
        float y = pSpeed * Mathf.Sin(radians);

        StartCoroutine(shoot(x, y));
    }


    public void startFollowShot(GameObject pTarget)
    {
        TargetPlane = pTarget;
        StartCoroutine(followShot());
    }

    IEnumerator shoot(float pX, float pY)
    {


        while (true)
        {
            yield return new WaitForEndOfFrame();
            this.gameObject.transform.Translate(new Vector3(pX, pY, 0));

            if (this.isOutOfBound())
            {
                this.Recycle<SecondryEmo>();
            }
        }
    }

    IEnumerator followShot()
    {
        while (true)
        {
			calculateProjectile();
            yield return new WaitForEndOfFrame();
            this.gameObject.transform.Translate(new Vector3(this.SpeedX, this.SpeedY, 0));
        }
    }
    public DTO.BulletMetaInfo MetaInfo
    {
        set { 
			metaInfo = value;
        	setSpriteID(metaInfo.spriteName);
		}
		get { return metaInfo; }
    }
	
	public void setSpriteID( string spriteName ){
		
		this.GetComponent<tk2dSprite>().spriteId = this.GetComponent<tk2dSprite>().GetSpriteIdByName(spriteName);
	}

	void calculateProjectile() {
		// TargetPlane must already be set by startFollowShot. getAngle's result goes to Mathf.Cos,
		// which takes radians.
		float angle = Constant.getAngle(TargetPlane.transform.localPosition, new Vector2(getX(),getY()));
			
		// Only x follows the target, scaled by the cosine of the angle; y stays at a constant 10
		// per frame.
		this.SpeedX =  (X_SPEED) * Mathf.Cos(angle);
		this.SpeedY =  Y_SPEED;
	}
	
	public void fire(){
		
	}
}
