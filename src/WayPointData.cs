/*
 * Pairs a 2D point with a speed. Both are kept in private fields and exposed through read-write
 * properties.
 */
using UnityEngine;

public class WayPointData
{
    private Vector2 mPoint;
    private float mSpeed;

    public WayPointData(Vector2 _Points, float _Speed)
    {
        this.mPoint = _Points;
        this.mSpeed = _Speed;
    }

    public Vector2 Points
    {
        get { return mPoint; }
        set { mPoint = value; }
    }

    public float Speed
    {
        get { return mSpeed; }
        set { mSpeed = value; }
    }
}
