/*
 * Base component for moving objects. It holds speed and sprite values and wraps reads and writes
 * of the transform. The position helpers work in local coordinates and keep z unchanged, while the
 * bound checks read world position against a fixed 480 by 800 area. Subclasses such as PlayerBomb,
 * SecondryEmo and EnvironmentItem use these helpers to move, rotate and decide when to recycle.
 */
using UnityEngine;

public class Entity : MonoBehaviour {

	private float speedX = 0;
	private float speedY = 0;
	private int spriteId;
	private bool isAlive = false;
	
	// Use this for initialization
	protected void Start () 
    {
	}

    public void die()
    {
        isAlive = false;
    }

    public void setAlive()
    {
        isAlive = true;
    }

	public void setRotation( float pAngle )
	{
		Vector3 playerRotation = gameObject.transform.localEulerAngles;
		
		gameObject.transform.localEulerAngles = new Vector3(playerRotation.x,playerRotation.y,pAngle);
	}

	public void setPosition(float pX, float pY)
	{
		Vector3 playerPos = gameObject.transform.localPosition;
		gameObject.transform.localPosition = new Vector3(pX,pY,playerPos.z);
	}

	public void setMovementTemp(float pX, float pY)
    {
        Vector3 playerPos = gameObject.transform.localPosition;
		
		float x = playerPos.x + pX;
		float y = playerPos.y + pY;
		
		gameObject.transform.localPosition = new Vector3(x,y,playerPos.z);
    }

	public bool isOutOfBound()
	{
		Vector3 playerPos = gameObject.transform.position;
		// A point is out of bounds when its world x is outside 0 to 480 or its y is outside 0 to
		// 800; the edges themselves count as inside.
		if(playerPos.x <0 || playerPos.x > 480 || playerPos.y > 800 || playerPos.y < 0)
			return true;
		return false;
	}
	
	public bool isEnemyOutOfBound()
	{
		// Only the bottom edge counts here, so an object above the top is never out of bounds.
		if(gameObject.transform.position.y < 0 )
			return true;
		return false;
	}

	public float getX()
	{
		return gameObject.transform.localPosition.x;
	}

	public void setX( float pX)
	{
		Vector3 playerPos = gameObject.transform.localPosition;
		gameObject.transform.localPosition = new Vector3(pX,playerPos.y,playerPos.z);
	}
	
	public void setY( float pY)
	{
		Vector3 playerPos = gameObject.transform.localPosition;
		gameObject.transform.localPosition = new Vector3(playerPos.x,pY,playerPos.z);
	}

	public float getY()
	{
		return gameObject.transform.localPosition.y;
	}
	
	public int SpriteId 
	{
		get { return this.spriteId; }
		// The setter also pushes the id to the tk2dSprite, but the getter returns only the cached
		// field.
		set { this.spriteId = value; this.gameObject.GetComponent<tk2dSprite>().spriteId = value; }
    }
	
	public string SpriteName 
	{
		get { return this.gameObject.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name; }
		set { this.gameObject.GetComponent<tk2dSprite>().SetSprite( value ); }
    }
    public float SpeedX
    {
        get { return this.speedX; }
        set { this.speedX = value; }
    }

    public float SpeedY
    {
        get { return this.speedY; }
        set { this.speedY = value; }
    }

	
}
