/*
 * A pooled bomb with two modes. The radius shot grows its scale by one each frame until it passes
 * 15. The line shot is stretched wide and moves 22 units per frame along its rotated up direction.
 * Each mode runs as an endless coroutine and returns the object to the pool with Recycle.
 */
using UnityEngine;
using System.Collections;

public class PlayerBomb : Entity
{
    const int ID_CIRCLE = 2;
    const int ID_LINE = 5;

    const float X_SPEED = 15.0f;
    const float Y_SPEED = 10.0f;
    const float SCALE_STEP = 1.0f;

    GameObject TargetPlane;

    Vector3 RadiusScale;

    tk2dSprite mBombSprite;

	float BombDamage;
    float BombRadius;
    float MAX_SCALE = 15.0f;
    float LINEBOMB_SPEED = 22.0f;

    /// <summary>
    ///SPRITE VALUES:
    ///ID_LINE = 5
    /// </summary>
    // Use this for initialization
    void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {

    }

	public void startLineShot( float pAngle )
    {
        this.gameObject.GetComponent<tk2dSprite>().spriteId = ID_LINE;
        this.gameObject.transform.localScale = new Vector3(798, Y_SPEED, 1.0f);
		setRotation(pAngle);
        StartCoroutine(ShootLineBomb());
    }

    public void startRadiusShot()
    {
        this.gameObject.GetComponent<tk2dSprite>().spriteId = ID_CIRCLE;
        this.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        StartCoroutine(ShootRadiusBomb());
    }

    public IEnumerator ShootRadiusBomb()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
			
            RadiusScale = this.gameObject.transform.localScale;
            this.gameObject.transform.localScale = new Vector3(RadiusScale.x + SCALE_STEP, RadiusScale.y + SCALE_STEP, 1.0f);

            // The check reads the scale from before this frame's step, so starting from 1 it
            // triggers on the 16th frame, when the value read is 16 and the scale has just been
            // set to 17.
            if (RadiusScale.x > MAX_SCALE)
                this.Recycle<PlayerBomb>();
        }
    }

    IEnumerator ShootLineBomb()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            // Translate uses local space, so the angle from setRotation sets the direction. The
            // speed is per frame and not scaled by deltaTime.
            this.gameObject.transform.Translate(new Vector3(0, LINEBOMB_SPEED, 0));

            if (this.isOutOfBound())
            {
                this.Recycle<PlayerBomb>();
            }
        }
    }

}
