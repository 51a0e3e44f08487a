/// <summary>
/// Plain holder for one enemy group's spawn settings: the prefab id, the enemy type, movement,
/// bullet pattern and location, its health and attack, and the spawn count, the delays around
/// spawning and a position offset.
/// </summary>
public class EnemyDefinition
{
    public int PrefabId { get; set; }
    public Constant.EnemyType type { get; set; }
    public Constant.EnemyMovePattern moveType { get; set; }
    public Constant.Bullet_Pattern bulletPattern { get; set; }
    public Constant.EnemyLocation location { get; set; }
    public int health { get; set; }
    public int attack { get; set; }
    public string defaultBullet { get; set; }
    public int count { get; set; }
    public float delayBetweenEachSpawn { get; set; }
    public float waitAfterSpawn { get; set; }
    public float positionOffset { get; set; }
}
