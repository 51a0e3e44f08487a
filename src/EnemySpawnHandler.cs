/*
 * Spawns pooled enemies on a timer. Start creates an EnemyScript pool from the prefab and then
 * calls spawnEnemy every 0.25 seconds after a 2 second delay. Each spawn takes an enemy from the
 * pool at a random x from 80 to 399 and y 1000, switches off all five movement components, then
 * enables one chosen at random. The shared mObject carries the latest spawn into disableMoves and
 * setMovement, so both must run right after Spawn.
 */
using UnityEngine;

public class EnemySpawnHandler : MonoBehaviour
{

    public EnemyScript mEnemyPrefab;

    EnemyScript mObject;

    void Start()
    {
        //create a pool of the said type at the start of scene
        ObjectPool.CreatePool<EnemyScript>(mEnemyPrefab);
        InvokeRepeating("spawnEnemy", 2f, (0.25f));
    }

    public void spawnEnemy()
    {
        Vector3 pos = new Vector3(Random.Range(80, 400), 1000, gameObject.transform.position.z);
        mObject = ObjectPool.Spawn(mEnemyPrefab, pos) as EnemyScript;

        // The integer overload excludes the maximum, so ids run 0 to 4 and each movement has equal
        // odds; the default branch is never reached from here.
        int movementType = Random.Range(0, 5);

        disableMoves(true);
        setMovement(movementType);
    }


    void Update()
    {

    }

    void setMovement(int id)
    {
        switch (id)
        {
            case 0:
                mObject.GetComponent<SimpleMovementScript>().enabled = true;
                break;
            case 1:
                mObject.GetComponent<WaypointScript>().enabled = true;
                break;
            case 2:
                mObject.GetComponent<WaveMovementScript>().enabled = true;
                break;
            case 3:
				mObject.GetComponent<FollowMovementScript>().enabled = true;
                break;
            case 4:
                mObject.GetComponent<CircularMovementScript>().enabled = true;
                break;
            default:
                mObject.GetComponent<SimpleMovementScript>().enabled = true;
                break;
        }

    }

    /// <summary>
    /// The flag is inverted before use, so passing true turns every movement component off and
    /// leaves only the one setMovement enables active.
    /// </summary>
    void disableMoves(bool flag)
    {
        flag = !flag;
        mObject.GetComponent<SimpleMovementScript>().enabled = flag;
        mObject.GetComponent<WaypointScript>().enabled = flag;
        mObject.GetComponent<WaveMovementScript>().enabled = flag;
        mObject.GetComponent<FollowMovementScript>().enabled = flag;
        mObject.GetComponent<CircularMovementScript>().enabled = flag;
        mObject.GetComponent<SimpleMovementScript>().enabled = flag;

    }







}
