/*
 * Reads a level text asset chosen by episode and level, turns each tab-separated cell into enemy
 * definitions queued by column (air, ground or sea), and plays the file one line at a time as
 * waves. For each line, loadLevelFromFile fills the queues and starts startSpawining, which
 * dequeues air definitions and hands each to spawnGroup, which calls spawnEnemy once per enemy in
 * the group. The loader then waits until the queues are empty and both pauseSpawning and
 * forcePause are false, and waits waveDelta more. After the last line it stops environment
 * spawning, optionally waits, chooses or reuses a boss, activates it and starts it through
 * startBoss. spawnEnemy takes instances from ObjectPool and attaches movement components chosen by
 * enemy type and move pattern.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
public class EnemyContaierHandlerNew : MonoBehaviour {

	public GameObject EnemyPrefab;
	public GameObject combiner;
	public GameObject deformer;
	/// <summary>
	/// Indexed by PrefabId - 1, so a cell whose type number is 1 uses element 0 of the list for its
	/// column.
	/// </summary>
	public List<EnemyScript> airEnemyPrefabs;
	public List<EnemyScript> groundEnemyPrefabs;
	public List<EnemyScript> seaEnemyPrefabs;

	/// <summary>
	/// Filled by loadEnemyFromString and drained by startSpawining; the loader treats all three
	/// being empty as the end of a wave's spawning.
	/// </summary>
	public Queue<EnemyDefinition> airEnemies;
	public Queue<EnemyDefinition> groundEnemies;
	public Queue<EnemyDefinition> seaEnemies;
	public GameObject animationSources;
	/// <summary>
	/// The scene boss by default; when canHaveOtherEpisodeBosses is true it is replaced by an
	/// instance taken from bosses.
	/// </summary>
	public GameObject Boss;
	public GameObject BossPrefab;

	public EnvironmentControllerScript EnvironmentScript;
	public ParallaxHandler ParallaxScript;

	/// <summary>
	/// Cleared only by spawnEnemy, and only for a non-Bonus enemy.
	/// </summary>
	public bool pauseSpawning = false;
	/// <summary>
	/// Not set in this class; while true it holds the wave loop between lines.
	/// </summary>
	public bool forcePause = false;

	private Vector3 orignalPostion;

	/****************/
	//Data section
	public bool canHaveOtherEpisodeBosses = false;
	/// <summary>
	/// Copied into RandomMovement.time for air enemies that follow a path.
	/// </summary>
	public float animationSpeed = 1.0f;

	/// <summary>
	/// Indexed by level - 1, so level 1 uses bosses[0].
	/// </summary>
	public GameObject[] bosses;

	/// <summary>
	/// The queues are created here, before the loader coroutine starts; the loader's first yield
	/// also defers reading the file to the next frame.
	/// </summary>
	void Start () {
		// Keeps the scene boss reference before loadLevelFromFile may replace Boss with a new
		// instance.
		BossPrefab = Boss;
		orignalPostion = gameObject.transform.position;

		airEnemies = new Queue<EnemyDefinition>();
		groundEnemies = new Queue<EnemyDefinition>();
		seaEnemies = new Queue<EnemyDefinition>();
		StartCoroutine (loadLevelFromFile (Constant.CURRENT_EP,Constant.CURRENT_LVL));
	}
	public void bossDestroyed()
	{
	}
	/// <summary>
	/// Copied into every definition's delayBetweenEachSpawn, the wait between enemies of one group.
	/// </summary>
	public float groupInternalDelta = 0.2f;
	/// <summary>
	/// Wait between dequeuing successive air definitions in startSpawining.
	/// </summary>
	public float groupExternalDelta = 1f;
	/// <summary>
	/// Extra wait after a line's spawning has finished, before the next line is read.
	/// </summary>
	public float waveDelta = 1f;

	/// <summary>
	/// When true, the loader waits 7 seconds between stopping environment spawning and bringing in
	/// the boss.
	/// </summary>
	public bool shouldWaitAfterStoppingEnvSpawn = true;

	public int playerHealth = 0;
	public int enemyDeathStreek = 0;
	IEnumerator loadLevelFromFile(int episode,int level)
	{
		yield return null;
		// Resource name is built from the numbers, for example episode 2 level 3 loads "E2L3"; if
		// no such asset exists, txt is null and reading its text throws.
		TextAsset txt = (TextAsset)Resources.Load("E" + episode + "L" + level, typeof(TextAsset));
		Debug.Log("E" + episode + "L" + level);
		string content = txt.text;
	    string[] temp = content.Split('\n');
		for(int i=0;i<temp.Length ;i++)
		{
			// Trimming the trailing '\r' lets files with CRLF line endings split cleanly into
			// tab-separated columns.
			string[] temp2 = temp[i].TrimEnd('\r').Split('\t');
			for(int j =0;j<temp2.Length;j++)
			{
				if(temp2[j] == string.Empty)
					continue;
				// Columns 0 to 3 go to the air queue, 4 to 7 to the ground queue and 8 onward to
				// the sea queue; a cell in column 5, for example, is queued as ground.
				if(j < 4)
				{
					loadEnemyFromString(episode,level,temp2[j],Constant.EnemyLocation.AIR);
				}
				else if( j < 8)
				{
					loadEnemyFromString(episode,level,temp2[j],Constant.EnemyLocation.GROUND);
				}
				else
				{
					loadEnemyFromString(episode,level,temp2[j],Constant.EnemyLocation.SEA);
				}
			}
			// Set before spawning begins, so the wait below holds until a non-Bonus enemy has
			// actually spawned; a wave of only Bonus enemies keeps this true and stalls the file
			// here. An empty line queues nothing and leaves it false.
			pauseSpawning = airEnemies.Count > 0 || groundEnemies.Count > 0 || seaEnemies.Count > 0;
			// A new spawning coroutine is started for each line; it ends once the queues are
			// empty.
			StartCoroutine(startSpawining());
			while((airEnemies.Count > 0 || groundEnemies.Count > 0 || seaEnemies.Count > 0)|| (pauseSpawning || forcePause))
			{
				yield return null;
			}
			yield return new WaitForSeconds(waveDelta);
		}


		if(EnvironmentScript != null)
			EnvironmentScript.stopEnvironmentSpawining();

		if(shouldWaitAfterStoppingEnvSpawn)
			yield return new WaitForSeconds(7f);
			



		// Level 1 instantiates bosses[0]; the instance's name is reset to the prefab's because
		// Unity appends "(Clone)" to instantiated objects.
		if(canHaveOtherEpisodeBosses)
		{
			GameObject instanceObj = bosses[level-1];
			
			Boss = (GameObject) Instantiate(instanceObj);
			Boss.name = instanceObj.name;
			// Requires scene objects named "Root" (with PlayerControlScript) and, for Boss3 to
			// Boss5, "BossSource".
			Boss.GetComponent<BaseBossScript>().Root = GameObject.Find("Root").GetComponent<PlayerControlScript>();
			// Boss4 and Boss5 take their RandomMovement path source from the scene's BossSource;
			// Boss5 also moves that source's first child to a fixed local position.
			if(instanceObj.name.Equals("Boss4") || instanceObj.name.Equals("Boss5"))
			{
				
				RandomMovement rm = Boss.GetComponent<RandomMovement>();
				rm.source = GameObject.Find("BossSource");
				if(instanceObj.name.Equals("Boss5"))
				{
					rm.source.transform.GetChild(0).transform.localPosition = new Vector3(210,619.9315f,-4);
				}
			}
			else if(instanceObj.name.Equals("Boss3"))
			{
				Boss3RandomMovement rm = Boss.GetComponent<Boss3RandomMovement>();
				rm.source = GameObject.Find("BossSource");
				Destroy(Boss.transform.FindChild("ripple").gameObject);
			}
		}


		// Without other-episode bosses this is the scene object assigned in the Inspector,
		// activated as is.
		Boss.SetActive(true);
		startBoss();

		if(ParallaxScript != null)
			ParallaxScript.stopParallax();

		if(EnvironmentScript != null)
			EnvironmentScript.stopEnvironmentCreation();
	}
	/// <summary>
	/// With other-episode bosses, tries BossScript, Boss2Script, Boss3Script, Boss4Script and
	/// Boss5Script in that order and starts the first one found; the first four are passed 10,
	/// Boss5Script the current level. Otherwise the episode picks the script (1 to Boss6Script up
	/// to 4 to Boss9Script) and the boss must carry it; episode 5 starts nothing.
	/// </summary>
	void startBoss()
	{
		if(canHaveOtherEpisodeBosses)
		{
			BossScript bs = Boss.GetComponent<BossScript>();
			if(bs != null)
			{
				bs.startBoss(true,10,0);
			}
			else
			{	
				Boss2Script bs2 = Boss.GetComponent<Boss2Script>();
				if(bs2 != null)
				{
					bs2.startBoss(true,10,0);
				}
				else
				{
					Boss3Script bs3 = Boss.GetComponent<Boss3Script>();
					if(bs3 != null)
					{
						bs3.startBoss(true,10,0);
					}
					else
					{
						Boss4Script bs4 = Boss.GetComponent<Boss4Script>();
						if(bs4 != null)
						{
							bs4.startBoss(true,10,0);
						}
						else
						{
							Boss5Script bs5 = Boss.GetComponent<Boss5Script>();
							if(bs5 != null)
							{		
								bs5.startBoss(true,Constant.CURRENT_LVL,0);
							}
						}
					}
				}
			}
	}
	else
	{
			switch(Constant.CURRENT_EP)
			{
				case 1:
				Boss.GetComponent<Boss6Script>().startBoss(true,Constant.CURRENT_LVL,0);
					break;

				case 2:
				Boss.GetComponent<Boss7Script>().startBoss(true,Constant.CURRENT_LVL,0);
				break;

				case 3:
				Boss.GetComponent<Boss8Script>().startBoss(true,Constant.CURRENT_LVL,0);
					break;
				case 4:
				Boss.GetComponent<Boss9Script>().startBoss(true,Constant.CURRENT_LVL,0);
				break;
				case 5:
				break;

			}
		}
	}
	/// <summary>
	/// Each pass hands at most one air definition to spawnEnemyFromDefinition, whose group runs in
	/// its own coroutine, so groups overlap when a group lasts longer than groupExternalDelta.
	/// </summary>
	IEnumerator startSpawining()
	{
		yield return null;
		while((airEnemies.Count > 0 || groundEnemies.Count > 0 || seaEnemies.Count > 0))
		{
			if(airEnemies.Count > 0)
			{
				spawnEnemyFromDefinition(airEnemies.Dequeue());
			}
			if(groundEnemies.Count > 0)
			{
			}
			if(seaEnemies.Count > 0)
			{
			}
			yield return new WaitForSeconds(groupExternalDelta);
		}
	}
	/// <summary>
	/// A cell is "type:" followed by a part whose first and last characters are dropped, then split
	/// on "-&gt;" into spawn specs and a movement code; for example "1:(3C,2L-&gt;V)" gives type 1,
	/// specs "3C" and "2L", movement "V".
	/// </summary>
	void loadEnemyFromString(int episode,int level,string data,Constant.EnemyLocation local)
	{
		// A lone "\r" can remain in the last cell of a line, so it is skipped like an empty cell.
		if(data == string.Empty || data == "\r")
			return;
		print (data);
		string [] temp = data.Split(':');

		int enemyType = int.Parse(temp[0]);
		string dataString = temp[1];
		dataString = dataString.Substring (1, dataString.Length-2);
		string[] splitedData = Regex.Split(dataString, @"->");
		string waveMovement = splitedData[1];
		string typeandSpawn = splitedData[0];

		// Without commas the whole spec is one definition; with commas each piece becomes its own
		// definition sharing the type and movement code, queued in order.
		if(!typeandSpawn.Contains(","))
		{
			EnemyDefinition enemy= createEnemyDefinition(enemyType,typeandSpawn,waveMovement);
			enemy.location = local;

			switch(local)
			{
			case Constant.EnemyLocation.AIR:
				airEnemies.Enqueue(enemy);
				break;
			case Constant.EnemyLocation.GROUND:
				groundEnemies.Enqueue(enemy);
				break;
			case Constant.EnemyLocation.SEA:
				seaEnemies.Enqueue(enemy);
				break;
			}		
		}
		else
		{
			string[] splited = typeandSpawn.Split(',');
			for(int i = 0; i < splited.Length; ++i)
			{
				EnemyDefinition enemy= createEnemyDefinition(enemyType,splited[i],waveMovement);
				enemy.location = local;
				
				switch(local)
				{
				case Constant.EnemyLocation.AIR:
					airEnemies.Enqueue(enemy);
					break;
				case Constant.EnemyLocation.GROUND:
					groundEnemies.Enqueue(enemy);
					break;
				case Constant.EnemyLocation.SEA:
					seaEnemies.Enqueue(enemy);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Episodes 1 to 4 share one type mapping for numbers 1 to 9, while episode 5 maps 5 to
	/// MovingTracker and 6 to Tracker; an unmatched number leaves type at its default. PrefabId
	/// keeps the raw number for prefab lookup.
	/// </summary>
	EnemyDefinition createEnemyDefinition(int type,string data,string waveMovement)
	{
		EnemyDefinition result = new EnemyDefinition();
		result.PrefabId = type;
		if(Constant.CURRENT_EP == 1)
		{
			switch(type)
			{
			case 1:
				result.type = Constant.EnemyType.Simple;
				break;
			case 2: 
				result.type = Constant.EnemyType.Bonus;
				break;
			case 3:
				result.type = Constant.EnemyType.Tracker;
				break;
			case 4: 
				result.type = Constant.EnemyType.Sucider;
				break;
			case 5: 
				result.type = Constant.EnemyType.Teleporter;
				break;
			case 6:
				result.type = Constant.EnemyType.FadeIn;
				break;
			case 7:
				result.type = Constant.EnemyType.Spawner;
				break;
			case 8: 
				result.type = Constant.EnemyType.Deformer;
				break;
			case 9:
				result.type = Constant.EnemyType.Trap;
				break;
			}
		}
		else if(Constant.CURRENT_EP == 2)
		{
			switch(type)
			{
			case 1:
				result.type = Constant.EnemyType.Simple;
				break;
			case 2: 
				result.type = Constant.EnemyType.Bonus;
				break;
			case 3:
				result.type = Constant.EnemyType.Tracker;
				break;
			case 4: 
				result.type = Constant.EnemyType.Sucider;
				break;
			case 5: 
				result.type = Constant.EnemyType.Teleporter;
				break;
			case 6:
				result.type = Constant.EnemyType.FadeIn;
				break;
			case 7:
				result.type = Constant.EnemyType.Spawner;
				break;
			case 8: 
				result.type = Constant.EnemyType.Deformer;
				break;
			case 9:
				result.type = Constant.EnemyType.Trap;
				break;
			}
		}
		else if(Constant.CURRENT_EP == 3)
		{
			switch(type)
			{
			case 1:
				result.type = Constant.EnemyType.Simple;
				break;
			case 2: 
				result.type = Constant.EnemyType.Bonus;
				break;
			case 3:
				result.type = Constant.EnemyType.Tracker;
				break;
			case 4: 
				result.type = Constant.EnemyType.Sucider;
				break;
			case 5: 
				result.type = Constant.EnemyType.Teleporter;
				break;
			case 6:
				result.type = Constant.EnemyType.FadeIn;
				break;
			case 7:
				result.type = Constant.EnemyType.Spawner;
				break;
			case 8: 
				result.type = Constant.EnemyType.Deformer;
				break;
			case 9:
				result.type = Constant.EnemyType.Trap;
				break;
			}
		}
		else if(Constant.CURRENT_EP == 4)
		{
			switch(type)
			{
			case 1:
				result.type = Constant.EnemyType.Simple;
				break;
			case 2: 
				result.type = Constant.EnemyType.Bonus;
				break;
			case 3:
				result.type = Constant.EnemyType.Tracker;
				break;
			case 4: 
				result.type = Constant.EnemyType.Sucider;
				break;
			case 5: 
				result.type = Constant.EnemyType.Teleporter;
				break;
			case 6:
				result.type = Constant.EnemyType.FadeIn;
				break;
			case 7:
				result.type = Constant.EnemyType.Spawner;
				break;
			case 8: 
				result.type = Constant.EnemyType.Deformer;
				break;
			case 9:
				result.type = Constant.EnemyType.Trap;
				break;
			}
		}
		else if(Constant.CURRENT_EP == 5)
		{
			switch(type)
			{
			case 1:
				result.type = Constant.EnemyType.Simple;
				break;
			case 2: 
				result.type = Constant.EnemyType.Bonus;
				break;
			case 3:
				result.type = Constant.EnemyType.Tracker;
				break;
			case 4: 
				result.type = Constant.EnemyType.Sucider;
				break;
			case 5: 
				result.type = Constant.EnemyType.MovingTracker;
				break;
			case 6:
				result.type = Constant.EnemyType.Tracker;
				break;
			}
		}
		// Only the first character is read as the count, so counts are 0 to 9; "3C" gives 3
		// enemies and 'C' as the variant letter read below.
		result.count = int.Parse(data[0].ToString());

		// The second spec character picks the variant within each movement code; "V" and
		// unrecognised codes both use the top-to-down family and, like "N", have no default, so
		// another letter leaves moveType unchanged.
		if(waveMovement.Equals("V"))
		{
			switch(data[1])
			{
			case 'C':
				result.moveType = Constant.EnemyMovePattern.TopToDown;
				break;
			case 'L':
				result.moveType = Constant.EnemyMovePattern.TopToDownLeft;
				break;
			case 'R':
				result.moveType = Constant.EnemyMovePattern.TopToDownRight;
				break;

			}
		}
		else if(waveMovement.Equals("D"))
		{
			switch(data[1])
			{
			case 'L':
				result.moveType = Constant.EnemyMovePattern.DiagonalLeft;
				break;
			case 'R':
				result.moveType = Constant.EnemyMovePattern.DiagonalRight;
				break;
			default:
				result.moveType = Constant.EnemyMovePattern.DiagonalLeft;
				break;
			}
		}
		else if(waveMovement.Equals("H"))
		{
			switch(data[1])
			{
			case 'L':
				result.moveType = Constant.EnemyMovePattern.LeftToRight;
				break;
			case 'R':
				result.moveType = Constant.EnemyMovePattern.RightToLeft;
				break;
			default:
				result.moveType = Constant.EnemyMovePattern.LeftToRight;
				break;
				
			}
			
		}
		else if(waveMovement.Equals("VD"))
		{
			switch(data[1])
			{
			case 'L':
				result.moveType = Constant.EnemyMovePattern.DiagonalLeftCurveOut;
				break;
			case 'R':
				result.moveType = Constant.EnemyMovePattern.DiagonalRightCurveOut;
				break;
			default:
				result.moveType = Constant.EnemyMovePattern.DiagonalRightCurveOut;
				break;
				
			}
		}
		else if(waveMovement.Equals("BX"))
		{
			switch(data[1])
			{
			case 'L':
				result.moveType = Constant.EnemyMovePattern.BoxLeft;
				break;
			case 'R':
				result.moveType = Constant.EnemyMovePattern.BoxRight;
				break;
			default:
				result.moveType = Constant.EnemyMovePattern.Box;
				break;
			}
		}
		else if(waveMovement.Equals("ZZ"))
		{
			switch(data[1])
			{
			case 'L':
				result.moveType = Constant.EnemyMovePattern.ZigzagLeft;
				break;
			case 'R':
				result.moveType = Constant.EnemyMovePattern.ZigzagRight;
				break;
			default:
				result.moveType = Constant.EnemyMovePattern.Zigzag;
				break;
			}
		}
		else if(waveMovement.Equals("N"))
		{
			// "N" keeps enemies still and stores an offset that spawnEnemy applies along y; "NL"
			// gives -100, placing the enemy 100 units below the container.
			result.moveType = Constant.EnemyMovePattern.NoMovement;
			switch(data[1])
			{
			case 'C':
				result.positionOffset = 0f;
				break;
			case 'L':
				result.positionOffset = -100f;
				break;
			case 'R':
				result.positionOffset = 100f;
				break;
			}
		}
		else if(waveMovement.Equals("L"))
		{
			switch(data[1])
			{
			case 'L':
				result.moveType = Constant.EnemyMovePattern.LShapeLeft;
				break;
			case 'R':
				result.moveType = Constant.EnemyMovePattern.LShapeRight;
				break;
			default:
				result.moveType = Constant.EnemyMovePattern.LShapeRight;
				break;
			}
		}
		else if(waveMovement.Equals("HD"))
		{
			switch(data[1])
			{
			case 'L':
				result.moveType = Constant.EnemyMovePattern.HorizontalDiagonalLeft;
				break;
			case 'R':
				result.moveType = Constant.EnemyMovePattern.HorizontalDiagonalRight;
				break;
			default:
				result.moveType = Constant.EnemyMovePattern.HorizontalDiagonalRight;
				break;
			}
		}
		else 
		{
			switch(data[1])
			{
			case 'C':
				result.moveType = Constant.EnemyMovePattern.TopToDown;
				break;
			case 'L':
				result.moveType = Constant.EnemyMovePattern.TopToDownLeft;
				break;
			case 'R':
				result.moveType = Constant.EnemyMovePattern.TopToDownRight;
				break;
			}
		}
		// Stored per definition, so changing groupInternalDelta later does not alter definitions
		// already queued.
		result.delayBetweenEachSpawn = groupInternalDelta;
		return result;
	}
	/// <summary>
	/// Spawns one enemy at the container, parents it there and attaches movement by type. Every
	/// call increments Constant.GroundEnemyCount, whatever the location, and the prefab comes from
	/// the list for the enemy's location at PrefabId - 1.
	/// </summary>
	public GameObject spawnEnemy(EnemyDefinition enemy)
	{
		if(enemy.type != Constant.EnemyType.Bonus)
		{
			pauseSpawning = false;
		}

		Constant.GroundEnemyCount++;
		GameObject instace= null;
		if(enemy.location == Constant.EnemyLocation.AIR)
		{
			instace = ObjectPool.Spawn(airEnemyPrefabs[enemy.PrefabId-1],transform.position).gameObject;

		}
		else if(enemy.location == Constant.EnemyLocation.GROUND)
		{
			// For ground and sea, a null prefab slot means nothing is spawned and "Error" is
			// logged below.
			if(groundEnemyPrefabs[enemy.PrefabId-1] != null)
			{
				if(groundEnemyPrefabs == null|| enemy == null || groundEnemyPrefabs[enemy.PrefabId-1] == null || transform == null)
				{
					Debug.Log("reported");
				}
				else
				{
					instace = ObjectPool.Spawn(groundEnemyPrefabs[enemy.PrefabId-1],transform.position).gameObject;
				}
			}

		}
		else 
		{
			if(seaEnemyPrefabs[enemy.PrefabId-1]!= null)
			{
				instace = ObjectPool.Spawn(seaEnemyPrefabs[enemy.PrefabId-1],transform.position).gameObject;
			}
	    }

		if(instace != null)
		{
			instace.transform.parent = gameObject.transform;
			instace.transform.position  = gameObject.transform.position;
			instace.SetActive(true);
		}else{
			Debug.Log("Error");
		}
		// A non-zero offset puts the enemy under a new empty parent at the container's position,
		// shifted along x for vertical patterns and along y otherwise; the enemy then leaves the
		// container's hierarchy.
		if(enemy.moveType != Constant.EnemyMovePattern.None && enemy.moveType != Constant.EnemyMovePattern.RandomWaypoint)
		{
			if(enemy.positionOffset != 0)
			{
					if(enemy.moveType == Constant.EnemyMovePattern.DownToTop || enemy.moveType == Constant.EnemyMovePattern.TopToDown )
					{
						GameObject pos = new GameObject();
						
						Vector3 position = transform.position;
						position.x += enemy.positionOffset;
						instace.transform.parent = pos.transform;
						
						pos.transform.position = position;
						instace.transform.localPosition = Vector3.zero;
					}
					else
					{
						GameObject pos = new GameObject();
						
						Vector3 position = transform.position;
						position.y += enemy.positionOffset;
						instace.transform.parent = pos.transform;
						
						pos.transform.position = position;
						instace.transform.localPosition = Vector3.zero;
					}
					
			}
			// Path followers get RandomMovement with, as source, the child of animationSources
			// named after the pattern, such as "TopToDownLeft"; non-air enemies move over 50
			// seconds without following the source as a path or rotating with it.
			if(enemy.type == Constant.EnemyType.Simple || enemy.type == Constant.EnemyType.MovingTracker || enemy.type == Constant.EnemyType.Tracker)
			{
				if(enemy.moveType != Constant.EnemyMovePattern.NoMovement && enemy.moveType != Constant.EnemyMovePattern.None && enemy.moveType != Constant.EnemyMovePattern.RandomWaypoint)
				{
					if(animationSources.transform.FindChild(enemy.moveType.ToString()) == null)
					{
						print (enemy.moveType.ToString());
					}
					RandomMovement random =instace.AddComponent<RandomMovement>();
					random.source = animationSources.transform.FindChild(enemy.moveType.ToString()).gameObject;
					random.delay = 0f;
					random.time = animationSpeed;
					random.startFromFirstPoint = true;
					if(enemy.location != Constant.EnemyLocation.AIR)
					{
						random.time = 50f;
						random.useSourceAsPath = false;
						random.rotateWithPath = false;
					}
				}
				
			}
			else if(enemy.type == Constant.EnemyType.Sucider)
			{
				// Sucider enemies get fixed speed and tolerance values instead of a path.
				SuciderMovementScript sms = instace.AddComponent<SuciderMovementScript>();
				sms.speed = 6f;
				sms.tolerance = 35f;
			}
			else if(enemy.type == Constant.EnemyType.Teleporter)
			{
				// Teleporter enemies loop through the scene object "ZigzagTeleport" with a
				// 3-second delay.
				TeleportScript ts = instace.AddComponent<TeleportScript>();
				ts.delay = 3f;
				ts.loop = true;
				ts.source = GameObject.Find("ZigzagTeleport");
			}
			else if(enemy.type == Constant.EnemyType.FadeIn)
			{
				// Air fade-in enemies follow the TopToDown path without starting at its first
				// point; every fade-in enemy is moved 100 units up first, and non-air ones fade at
				// 0.25 instead of 4.
				if(enemy.location == Constant.EnemyLocation.AIR)
				{
					RandomMovement random = instace.AddComponent<RandomMovement>();
					random.source = animationSources.transform.FindChild(Constant.EnemyMovePattern.TopToDown.ToString()).gameObject;
					random.delay = 0f;
					random.time = animationSpeed;
					random.useSourceAsPath = true;
					random.rotateWithPath = true;
					random.rotationOffset = -90;
					random.rotationTolerance = 240;
					random.startFromFirstPoint = false;
				}
				instace.transform.Translate(0f,100f,0f);
				FadeInScript fis = instace.AddComponent<FadeInScript>();	
				fis.fadeSpeed = 4f;
				if(enemy.location != Constant.EnemyLocation.AIR)
				{
					fis.fadeSpeed = 0.25f;
				}
			}
			
		}
		return instace;
	}
	public void spawnEnemyFromDefinition(EnemyDefinition enemy)
	{
		StartCoroutine(spawnGroup(enemy));

	}




	/// <summary>
	/// Spawns count enemies, waiting delayBetweenEachSpawn after each; with count 3 and delay 0.2
	/// they appear at 0, 0.2 and 0.4 seconds, and count 0 spawns nothing.
	/// </summary>
	IEnumerator spawnGroup(EnemyDefinition enemy)
	{
		for(int i = 0; i < enemy.count; i++)
		{
			spawnEnemy(enemy);
			yield return new WaitForSeconds(enemy.delayBetweenEachSpawn);
		}
	}
}
