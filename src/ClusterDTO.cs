/// <summary>
/// Holds the four settings of a cluster shot: explosion time, bullet speed, cluster speed and
/// cluster count. The constructor sets them in that order, and each one can still be read or
/// replaced through its matching property afterwards.
/// </summary>
public class ClusterDTO
{
    private float explosionTime;
    private float bulletSpeed;
    private float clusterSpeed;
    private int clusterCount;

    public ClusterDTO(float pExpTime, float pBulletSpeed, float pClusterSpeed, int pClusterCount)
    {
        this.explosionTime = pExpTime;
        this.bulletSpeed = pBulletSpeed;
        this.clusterSpeed = pClusterSpeed;
        this.clusterCount = pClusterCount;
    }

    public float ExplosionTime
    {
        get { return explosionTime; }
        set { explosionTime = value; }
    }

    public float BulletSpeed
    {
        get { return bulletSpeed; }
        set { bulletSpeed = value; }
    }

    public float ClusterSpeed
    {
        get { return clusterSpeed; }
        set { clusterSpeed = value; }
    }

    public int ClusterCount
    {
        get { return clusterCount; }
        set { clusterCount = value; }
    }
}
