using UnityEngine;

/// <summary>
/// Pooled bullet of the player and of the enemies; isPlayerBullet tells which side it hurts.
/// Moves a fixed step per frame, straight or along a quadratic curve, and goes back to its pool
/// once out of bounds.
/// </summary>
public class PlayerBullet : Entity {

	public bool isPlayerBullet;
	public bool isLaser;
	public bool isSecondaryLazer;
	public float DAMAGE;

	private DTO.BulletMetaInfo metaInfo;
	private bool isShot = false;
	private bool isCurve = false;
	private Vector2 curveStart, curveControl, curveEnd;
	private float curveT;
	private float curveStep;

	void Update () {
		if(!isShot)
			return;
		if(isCurve){
			curveT += curveStep;
			float u = 1 - curveT;
			// Quadratic Bezier: (1-t)^2 start + 2(1-t)t control + t^2 end.
			Vector2 point = u * u * curveStart + 2 * u * curveT * curveControl + curveT * curveT * curveEnd;
			transform.position = new Vector3(point.x, point.y, transform.position.z);
		}else{
			transform.position += new Vector3(SpeedX, SpeedY, 0);
		}
		if(isOutOfBound() || curveT >= 1)
			Recycle();
	}

	/// <summary>
	/// Turns a speed and an angle in degrees into a per-frame x/y step, as SecondryEmo does, and
	/// turns the sprite to face its way.
	/// </summary>
	public void setAngleAndShoot(float pSpeed, float pAngle)
	{
		float radians = pAngle * Mathf.Deg2Rad;
		SpeedX = pSpeed * Mathf.Cos(radians);
		SpeedY = pSpeed * Mathf.Sin(radians);
		setRotation(pAngle - 90);
		isCurve = false;
		isShot = true;
	}

	/// <summary>
	/// Flies from start to end bowing toward control, about pSpeed units a frame; the path length
	/// is taken as the distance through the control point.
	/// </summary>
	public void setCurveAndShoot(Vector2 pStart, Vector2 pControl, Vector2 pEnd, float pSpeed)
	{
		curveStart = pStart;
		curveControl = pControl;
		curveEnd = pEnd;
		curveT = 0;
		curveStep = pSpeed / (Vector2.Distance(pStart, pControl) + Vector2.Distance(pControl, pEnd));
		isCurve = true;
		isShot = true;
	}

	public void Recycle()
	{
		isShot = false;
		curveT = 0;
		ObjectPoolExtensions.Recycle(this);
	}

	public bool IsEnemyBullet
	{
		get { return !isPlayerBullet; }
		set { isPlayerBullet = !value; }
	}

	public DTO.BulletMetaInfo MetaInfo
	{
		set {
			metaInfo = value;
			SpriteName = metaInfo.spriteName;
			SpeedX = 0;
			SpeedY = metaInfo.Speed;
			DAMAGE = metaInfo.demage;
		}
		get { return metaInfo; }
	}
}
