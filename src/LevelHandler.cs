using UnityEngine;

/// <summary>
/// Plain class, not a component, holding a BulletFactory reference.
/// </summary>
public class LevelHandler
{
    public BulletFactory mBulletFactory;
}
