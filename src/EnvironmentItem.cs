/*
 * A scrolling background patch that moves down each frame. Once it passes y = -400, it jumps back
 * to y = 1200 and shows a randomly chosen child layout. The SpawnPoint-tagged children of each
 * layout are collected on first use and sent through the static onEnvironmentSpawnedEvent, so the
 * environment controller can place enemies on them. isStopping makes the speed decay, and
 * stopSpawning stops the wrap-around.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnvironmentItem : Entity {

	public delegate bool decisionalDelegate();
    public static decisionalDelegate checkIsSeaEnviroment;

    const int FLIP_RANDOM = 50;
    const float SPAWN_Y = 1200;
    const float EXIT_Y = -400;

    [SerializeField]
    EnemyScript EnemyPrefab;
	
	public bool isStopping = false;
	public bool stopSpawning = false;
	public bool resetEnviromentStateOnSpawn = false;
	private bool isFirstTimeSpawn;

    [SerializeField]
    GameObject[] EnvironmentItemArray;

	public int envPatchesCount = 2;
	
	List<List<GameObject>> spawnList;
	
	public float Y_SPEED = 2;
    public static event System.Action<List<GameObject>> onEnvironmentSpawnedEvent;

    EnvironmentControllerScript ecs;

    int lastItem;

    int currentItem;
	 bool tSpawnedOnce=false;

    // Use this for initialization
    void Start() {

        // Needs an object named EnvironmentController in the scene; its isFirstTimeSpawn flag is
        // shared by all patches.
        ecs = GameObject.Find("EnvironmentController").GetComponent<EnvironmentControllerScript>();

        ObjectPool.CreatePool<EnemyScript>(EnemyPrefab);
		spawnList = new List<List<GameObject>>();
		for(int i = 0;i<EnvironmentItemArray.Length;i++){
			spawnList.Add(new List<GameObject>());
		}

        // In episode 3, patches starting at or below y 400 open with layout 3 through
        // spawnFrontShip.
        if (Constant.CURRENT_EP == 3 && this.transform.localPosition.y <= 400)
        {
            spawnFrontShip();
        }
        else
        {
            selectEnvironment();
        }
		StartCoroutine(startMovement());
    }
	
	IEnumerator startMovement(){
		while(true){
			yield return new WaitForEndOfFrame();
			if(!stopSpawning && this.getY() <= EXIT_Y){
				repositionEnvironment();
				selectEnvironment();
			}
			
			if( isStopping ){
				// Multiplying by 0.99 each frame, a speed of 100 falls to about 37 after 100
				// frames.
				Y_SPEED *= 0.99f;
			}
			
			this.gameObject.transform.Translate(new Vector3(0, -Y_SPEED * Time.deltaTime, 0));
			yield return Constant._sync(this);
		}
	}

    void spawnFrontShip()
    {
        lastItem = currentItem;
        currentItem = 3;
		
		spawnTrain();
		
        // lastItem starts at 0, so the first call hides layout 0 before it shows layout 3.
        EnvironmentItemArray[lastItem].SetActive(false);
        EnvironmentItemArray[currentItem].SetActive(true);

        if (spawnList[currentItem].Count == 0)
        {
           fillSpawnPoints();
        }

        if (onEnvironmentSpawnedEvent != null)
        {
            onEnvironmentSpawnedEvent(spawnList[currentItem]);
        }
    }

    void selectEnvironment()
    {
        lastItem = currentItem;
        // Random.Range with int bounds excludes the upper bound: with envPatchesCount 2, the
        // result is 0 or 1.
        currentItem = Random.Range(0, envPatchesCount);
       
		spawnTrain();
		
		if(Constant.CURRENT_EP == 3)
		{
			// The first episode 3 patch to reach this point forces layout 2; the controller's flag
			// makes this happen once for all patches.
			if(!ecs.isFirstTimeSpawn){
				ecs.isFirstTimeSpawn = true;
				currentItem = 2;
			}
		}
		
        EnvironmentItemArray[lastItem].SetActive(false);
        EnvironmentItemArray[currentItem].SetActive(true);
        if (Constant.CURRENT_EP != 3)
            flipEnvironment();

        if (spawnList[currentItem].Count == 0)
        {
           fillSpawnPoints();
        }

        if (onEnvironmentSpawnedEvent != null)
        {
            onEnvironmentSpawnedEvent(spawnList[currentItem]);
        }
    }

    void fillSpawnPoints()
    {
        foreach (Transform child in EnvironmentItemArray[currentItem].transform)
        {
            if (child.CompareTag("SpawnPoint"))
            {
                spawnList[currentItem].Add(child.gameObject);
            }


        }
    }

    void flipEnvironment()
    {
        if (Constant.CURRENT_EP != 5)
        {
            Vector3 SpriteScale = EnvironmentItemArray[currentItem].transform.localScale;

            int flipX = Random.Range(0, FLIP_RANDOM);
            int flipY = Random.Range(0, FLIP_RANDOM);

            // Random.Range(0, 50) gives 0 to 49, and an axis flips on 26 to 49, so just under half
            // the time. The new scale is ±1, which replaces any earlier x or y scale.
            EnvironmentItemArray[currentItem].transform.localScale = new Vector3(flipX > FLIP_RANDOM / 2 ? -1 : 1, flipY > FLIP_RANDOM / 2 ? -1 : 1, SpriteScale.z);
        }
    }
	
	void repositionEnvironment(){
		setY(SPAWN_Y);
	}
	
	void spawnTrain(){
		// The first call does nothing, so the layout chosen in Start never spawns a train.
		if(!tSpawnedOnce){
			tSpawnedOnce = true;
			return ;
		}
		if(Constant.CURRENT_EP == 1 && currentItem == 4)
		{
			GameObject rail = GameObject.FindGameObjectWithTag("rail");
			if(rail != null && rail.transform.childCount == 0){
				rail.GetComponent<TrainSpawnerScript>().spawnTrain();
			}
		}
	}

    public void setYSpeed(float speed)
    {
        this.Y_SPEED = speed;
    }

	public void setTotalEnviromentPatch( int pEnvPatchesCount ){
		this.envPatchesCount = pEnvPatchesCount;
	}
}
