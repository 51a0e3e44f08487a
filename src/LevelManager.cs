/// <summary>
/// Holds enemy-count settings; generateLevelInfo overwrites TotalEnemyCount each pass for i from 1
/// to 49, leaving 40 + 2450/8 = 346 by integer division.
/// </summary>
public class LevelManager {

    enum GameMode { Level, Endless };

    //Constants
    const float MIN_ENEMIES = 40.0f;
    const float MAX_ENEMIES = 500.0f;

    GameMode CurrentMode;

    float LevelNumber;
    float TotalEnemyCount;
    float SingleEnemyCount;
    float GroupEnemyCount;
    float GroundEnemyCount;

    public void generateLevelInfo() 
    {
        for (int i = 1; i < 50; ++i)
        {
            TotalEnemyCount = MIN_ENEMIES + (i * i + i)/8;

        }
    }
}
