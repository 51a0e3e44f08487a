/*
 * Reads a level's wave layout from a text resource, turns each tab-separated cell into
 * EnemyDefinition entries queued by air, ground or sea column, and releases the waves one after
 * another before bringing in a boss. loadLevelFromFile drives the whole run: for each line it
 * fills the queues, starts startSpawining to drain them, then waits until the queues are empty and
 * neither pauseSpawning nor forcePause is set. Each dequeued definition becomes a spawnGroup
 * coroutine that calls spawnEnemy count times. spawnEnemy takes an enemy from ObjectPool and
 * attaches a movement or behaviour component chosen by its type and move pattern. After the last
 * line the environment spawning stops, a boss is set up and started, and parallax and environment
 * creation end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions; 


public class EnemyContaierHandler : MonoBehaviour {
	public GameObject EnemyPrefab,combiner,deformer;
	//	It's used to spawn Enemies
	public List<EnemyScript> airEnemyPrefabs;
	/// <summary>
	/// Each prefab list is indexed by PrefabId minus one in spawnEnemy, so type 1 in the level file
	/// uses element 0 of the list for that enemy's location.
	/// </summary>
	public List<EnemyScript> groundEnemyPrefabs;
	public List<EnemyScript> seaEnemyPrefabs;
	
	/// <summary>
	/// Filled by loadEnemyFromString one wave at a time and drained by startSpawining;
	/// loadLevelFromFile treats a wave as handed out only when all three are empty.
	/// </summary>
	public Queue<EnemyDefinition> airEnemies;
	public Queue<EnemyDefinition> groundEnemies;
	public Queue<EnemyDefinition> seaEnemies;
	
	public GameObject animationSources;
	public GameObject Boss;
	public EnvironmentControllerScript EnvironmentScript;
	public ParallaxHandler ParallaxScript;
	/// <summary>
	/// Set true at the start of each wave that queued anything and cleared by spawnEnemy when a
	/// non-bonus enemy appears, so the wave wait cannot end before the first regular enemy is out.
	/// forcePause is not cleared anywhere in this class and holds the next wave for as long as it
	/// stays true.
	/// </summary>
	public bool pauseSpawning =false;
	public bool forcePause=false;
	
	/// <summary>
	/// Seconds passed to RandomMovement.time for air enemies; ground and sea enemies on the same
	/// patterns get 50 instead.
	/// </summary>
	public float animationSpeed = 1f;
	/// <summary>
	/// Copied into every EnemyDefinition as the gap between members of one group in spawnGroup.
	/// </summary>
	public float groupInternalDelta = 0.2f;
	/// <summary>
	/// Gap between two dequeues in startSpawining; groups run in their own coroutines, so one group
	/// can still be spawning when the next starts.
	/// </summary>
	public float groupExternalDelta = 1f;
	/// <summary>
	/// Pause after a wave is cleared, before the next line of the file is processed.
	/// </summary>
	public float waveDelta = 1f;	
	private Vector3 orignalPostion;
	/// <summary>
	/// When true the boss appears seven seconds after environment spawning is stopped, otherwise
	/// right away.
	/// </summary>
	public bool shouldWaitAfterStoppingEnvSpawn= true;
	
	/// <summary>
	/// When true the boss is instantiated from bosses by level and started through the BossScript
	/// to Boss5Script lookup; when false the Boss field is used as already assigned and started by
	/// episode through Boss6Script to Boss10Script.
	/// </summary>
	public bool canHaveOtherEpisodeBosses=false;
	/// <summary>
	/// Indexed by level minus one, so level 1 uses element 0; the level must stay within the array
	/// length.
	/// </summary>
	public GameObject[] bosses;
	
	
	
	void Start(){
	
		orignalPostion=transform.position;
		airEnemies=new Queue<EnemyDefinition>();
		groundEnemies=new Queue<EnemyDefinition>();
		seaEnemies=new Queue<EnemyDefinition>();
		// Started only after the three queues exist, because loading enqueues into them.
		StartCoroutine(loadLevelFromFile(Constant.CURRENT_EP,Constant.CURRENT_LVL));
		
	}
	
	
	IEnumerator loadLevelFromFile(int episode, int level){
		// Loading begins one frame after Start.
		yield return null;
	 	// The resource name joins episode and level, so episode 2 level 3 loads E2L3.
	 	TextAsset txt = (TextAsset)Resources.Load("E"+episode+"L"+level, typeof(TextAsset));
		 string content = txt.text;
		 // Each line is one wave; its trailing carriage return is dropped before splitting on
		 // tabs, so files with Windows line endings parse the same.
		 string[] temp = content.Split("\n"[0]);
		for(int i=0;i<temp.Length;i++){
			string[] temp2 = temp[i].TrimEnd("\r"[0]).Split("\t"[0]);
			for(int j=0;j<temp2.Length;j++){
				if(temp2[j] == string.Empty)
					continue;
				// Column position decides location: columns 0 to 3 are air, 4 to 7 ground, 8
				// onward sea. Empty cells are skipped without shifting the columns after them.
				if(j<4)
					this.loadEnemyFromString(episode,level,temp2[j],Constant.EnemyLocation.AIR);
				
				else if(j<8)
					this.loadEnemyFromString(episode,level,temp2[j],Constant.EnemyLocation.GROUND);
				else
					this.loadEnemyFromString(episode,level,temp2[j],Constant.EnemyLocation.SEA);
				
				
				
			}
			// Set before spawning starts so the wait below cannot pass before the first non-bonus
			// enemy clears it in spawnEnemy. A wave made only of bonus enemies leaves it true, and
			// the loop then waits until something else clears it; an empty line leaves it false.
			pauseSpawning=airEnemies.Count>0 || groundEnemies.Count>0 || seaEnemies.Count>0;
			// A new draining coroutine starts for every line; it ends by itself once the queues
			// are empty.
			StartCoroutine(startSpawining());
			// Polls every frame until the wave's definitions are all dequeued, its first non-bonus
			// enemy has spawned, and no outside pause is set.
			while(airEnemies.Count>0 || groundEnemies.Count>0 || seaEnemies.Count>0 ||pauseSpawning || forcePause) {
				yield return null;
			}
			
			
			yield return new WaitForSeconds(waveDelta);
		}
		
		if(EnvironmentScript!=null){
			EnvironmentScript.stopEnvironmentSpawining();
		}
		if(shouldWaitAfterStoppingEnvSpawn){
			yield return new WaitForSeconds(7);
		}
		
		if(canHaveOtherEpisodeBosses){
			GameObject instanceObj =  bosses[level-1];
			Boss = (GameObject)Instantiate(instanceObj);
			// Instantiate adds (Clone) to the name; restoring the prefab name lets the name checks
			// below match.
			Boss.name=instanceObj.name;
			Boss.GetComponent<BaseBossScript>().Root=GameObject.Find ("Root").GetComponent<PlayerControlScript>();
			// Boss4 and Boss5 move with RandomMovement along the scene object named BossSource;
			// for Boss5 that source's first child is also moved to a fixed local position.
			if(instanceObj.name.Equals("Boss4")||instanceObj.name.Equals("Boss5")){
				RandomMovement rm = Boss.GetComponent<RandomMovement>();
				rm.source = GameObject.Find("BossSource");
				if(instanceObj.name.Equals("Boss5")){
					rm.source.transform.GetChild(0).transform.localPosition = new Vector3(210f,619.9315f,-4f);
				}
				
			}else if(instanceObj.name.Equals("Boss3")){
				// Boss3 uses its own movement component on the same BossSource and has its ripple
				// child removed.
				Boss3RandomMovement rm = Boss.GetComponent<Boss3RandomMovement>();
				rm.source = GameObject.Find("BossSource");
				Destroy(Boss.transform.FindChild("ripple").gameObject);
			}
			
		}
		
		
		// When canHaveOtherEpisodeBosses is false, nothing above sets Boss, so it must already
		// reference an object in the scene.
		Boss.SetActive(true);
		startBoss();
		
		if(ParallaxScript!=null){
			ParallaxScript.stopParallax();
		}	
		
		if(EnvironmentScript!=null){
			EnvironmentScript.stopEnvironmentCreation();
		}
	}
	
	/// <summary>
	/// With canHaveOtherEpisodeBosses the components are tried from BossScript to Boss5Script and
	/// only the first found is started; all but Boss5Script receive a fixed 10 where Boss5Script
	/// receives the current level. Otherwise the episode selects Boss6Script to Boss10Script for
	/// episodes 1 to 5, and any other episode starts nothing.
	/// </summary>
	void startBoss(){
		if(canHaveOtherEpisodeBosses){
			BossScript boss=Boss.GetComponent<BossScript>();
			if(boss!=null)
				boss.startBoss(true,10,0);
			else{
				Boss2Script boss2=Boss.GetComponent<Boss2Script>();
				if(boss2!=null){
					boss2.startBoss(true,10,0);
				}else{
					Boss3Script boss3=Boss.GetComponent<Boss3Script>();
					if(boss3!=null){
						boss3.startBoss(true,10,0);
					}else{
						Boss4Script boss4=Boss.GetComponent<Boss4Script>();
						if(boss4!=null){
							boss4.startBoss(true,10,0);
						}else{
							Boss5Script boss5=Boss.GetComponent<Boss5Script>();
							if(boss5!=null){
								boss5.startBoss(true,Constant.CURRENT_LVL,0);
							}
						}
					}
				}
			}
			
		
		}else{
			switch(Constant.CURRENT_EP){
			
				case 1:	Boss.GetComponent<Boss6Script>().startBoss(true,Constant.CURRENT_LVL,0);
				break;
				case 2:	Boss.GetComponent<Boss7Script>().startBoss(true,Constant.CURRENT_LVL,0);
				break;
				case 3:	Boss.GetComponent<Boss8Script>().startBoss(true,Constant.CURRENT_LVL,0);
				break;
				case 4:	Boss.GetComponent<Boss9Script>().startBoss(true,Constant.CURRENT_LVL,0);
				break;
				case 5:	Boss.GetComponent<Boss10Script>().startBoss(true,Constant.CURRENT_LVL,0);
				break;
				
			
			}
		
		}
	}
	
	/// <summary>
	/// Waits one frame, then dequeues one air definition every groupExternalDelta seconds while any
	/// queue holds entries.
	/// </summary>
	IEnumerator startSpawining(){
		yield return null;
		while(airEnemies.Count>0 || groundEnemies.Count>0  || seaEnemies.Count>0){
			if(airEnemies.Count>0)
				spawnEnemyFromDefinition(airEnemies.Dequeue());
			if(groundEnemies.Count>0){
			}
			if(seaEnemies.Count>0){
			}
			yield return new WaitForSeconds(groupExternalDelta);
			
			
		}
	}
		
		
	
	/// <summary>
	/// Parses one cell: the number before the colon is the prefab type, the text after it loses its
	/// first and last character, and the rest splits at -&gt; into members and movement code. For
	/// example, 3:(2L,1C-&gt;D) yields movement D and members 2L and 1C, giving two type-3
	/// definitions with counts 2 and 1, queued in that order for the given location.
	/// </summary>
	void loadEnemyFromString(int episode,int level, string data, Constant.EnemyLocation local){
		// Also skips a lone carriage return left over from the line split.
		if(data==string.Empty || data=="\r")
			return;
		print (data);
		string[] temp= data.Split(":"[0]);
		// int.Parse throws on a non-numeric type, and a cell lacking a colon or -> fails on the
		// array index that follows.
		int type = int.Parse(temp[0]);
		string all = temp[1];
		all = all.Substring (1,all.Length-2);
		string[] temp2 = Regex.Split(all,"->");
		string movementType = temp2[1];
		string enemies = temp2[0];
		if(!enemies.Contains(",")){
		
			EnemyDefinition def = createEnemyDefinition(type, enemies, movementType);
			def.location=local;
			switch(local){
				case Constant.EnemyLocation.AIR : 
					airEnemies.Enqueue(def);
					break;
				case Constant.EnemyLocation.GROUND : 
					groundEnemies.Enqueue(def);
					break;
				case Constant.EnemyLocation.SEA : 
					seaEnemies.Enqueue(def);
					break;
			}
		}else{
			// 1:0->4B
			string[] finalEnemies = enemies.Split(","[0]);
			// Members keep their left-to-right order in the queue, so they spawn in that order.
			for(int i=0;i<finalEnemies.Length;i++){
				EnemyDefinition def = createEnemyDefinition(type,finalEnemies[i],movementType);
				def.location=local;
				switch(local){
					case Constant.EnemyLocation.AIR : 
						airEnemies.Enqueue(def);
						break;
					case Constant.EnemyLocation.GROUND : 
						groundEnemies.Enqueue(def);
						break;
					case Constant.EnemyLocation.SEA : 
						seaEnemies.Enqueue(def);
						break;
				}
			}
		}
		
		
		
		
		
	}
	
	/// <summary>
	/// Builds one definition from a member such as 2L: the first character is the count and the
	/// second picks a direction within the wave movement code.
	/// </summary>
	EnemyDefinition createEnemyDefinition(int type, string data, string waveMovement){
			EnemyDefinition definition = new EnemyDefinition();
			definition.PrefabId = type;
			// Episodes 1 to 4 map codes 1 to 9 the same way; episode 5 maps only 1 to 6, with 5 as
			// MovingTracker and 6 as Tracker. Unlisted codes, or other episodes, leave type at its
			// default value while PrefabId still records the code.
			if(Constant.CURRENT_EP==1){
				switch(type){
					case 1 : definition.type = Constant.EnemyType.Simple;
								break;
					case 2 : definition.type = Constant.EnemyType.Bonus;
						break;
					case 3 : definition.type = Constant.EnemyType.Tracker;
						break;
					case 4 : definition.type = Constant.EnemyType.Sucider;
						break;
					case 5 : definition.type = Constant.EnemyType.Teleporter;
						break;
					case 6 : definition.type = Constant.EnemyType.FadeIn;
						break;
					case 7 : definition.type = Constant.EnemyType.Spawner;
						break;
					case 8 : definition.type = Constant.EnemyType.Deformer;
						break;
					case 9 : definition.type = Constant.EnemyType.Trap;
						break;
					

						
				}
			
			}else if(Constant.CURRENT_EP==2){
				switch(type){
					case 1 : definition.type = Constant.EnemyType.Simple;
								break;
					case 2 : definition.type = Constant.EnemyType.Bonus;
						break;
					case 3 : definition.type = Constant.EnemyType.Tracker;
						break;
					case 4 : definition.type = Constant.EnemyType.Sucider;
						break;
					case 5 : definition.type = Constant.EnemyType.Teleporter;
						break;
					case 6 : definition.type = Constant.EnemyType.FadeIn;
						break;
					case 7 : definition.type = Constant.EnemyType.Spawner;
						break;
					case 8 : definition.type = Constant.EnemyType.Deformer;
						break;
					case 9 : definition.type = Constant.EnemyType.Trap;
						break;


						
				}
			}else if(Constant.CURRENT_EP==3){
				switch(type){
					case 1 : definition.type = Constant.EnemyType.Simple;
								break;
					case 2 : definition.type = Constant.EnemyType.Bonus;
						break;
					case 3 : definition.type = Constant.EnemyType.Tracker;
						break;
					case 4 : definition.type = Constant.EnemyType.Sucider;
						break;
					case 5 : definition.type = Constant.EnemyType.Teleporter;
						break;
					case 6 : definition.type = Constant.EnemyType.FadeIn;
						break;
					case 7 : definition.type = Constant.EnemyType.Spawner;
						break;
					case 8 : definition.type = Constant.EnemyType.Deformer;
						break;
					case 9 : definition.type = Constant.EnemyType.Trap;
						break;
				}
			}else if(Constant.CURRENT_EP==4){
				switch(type){
					case 1 : definition.type = Constant.EnemyType.Simple;
								break;
					case 2 : definition.type = Constant.EnemyType.Bonus;
						break;
					case 3 : definition.type = Constant.EnemyType.Tracker;
						break;
					case 4 : definition.type = Constant.EnemyType.Sucider;
						break;
					case 5 : definition.type = Constant.EnemyType.Teleporter;
						break;
					case 6 : definition.type = Constant.EnemyType.FadeIn;
						break;
					case 7 : definition.type = Constant.EnemyType.Spawner;
						break;
					
					case 8 : definition.type = Constant.EnemyType.Deformer;
						break;
					case 9 : definition.type = Constant.EnemyType.Trap;
						break;
				}
			}else if(Constant.CURRENT_EP==5){
				switch(type){
					case 1 : definition.type = Constant.EnemyType.Simple;
								break;
					case 2 : definition.type = Constant.EnemyType.Bonus;
						break;
					case 3 : definition.type = Constant.EnemyType.Tracker;
						break;
					case 4 : definition.type = Constant.EnemyType.Sucider;
						break;
					case 5 : definition.type = Constant.EnemyType.MovingTracker;
						break;
					case 6 : definition.type = Constant.EnemyType.Tracker;
						break;	

				}
			}
			// Only one digit is read, so a count runs from 0 to 9; a count of 0 queues a group
			// that spawns nothing.
			definition.count = int.Parse(data[0].ToString());
			// Each movement code maps the direction letter to a pattern. Most codes fall back to
			// one pattern for any other letter, but V and the final fallback leave moveType
			// unchanged for letters other than C, L and R.
			if(waveMovement.Equals("V")){
				switch(data[1]){
					case 'C' : definition.moveType = Constant.EnemyMovePattern.TopToDown; 
						break;
					case 'L' : definition.moveType = Constant.EnemyMovePattern.TopToDownLeft;
								break;
					case 'R' : definition.moveType = Constant.EnemyMovePattern.TopToDownRight;
								break;
				}
			}else if(waveMovement.Equals("D")){
				switch(data[1]){
					case 'L' : definition.moveType = Constant.EnemyMovePattern.DiagonalLeft;
								break;
					case 'R' : definition.moveType = Constant.EnemyMovePattern.DiagonalRight;
								break;
					default : definition.moveType = Constant.EnemyMovePattern.DiagonalLeft; break;
				
				}
			}else if(waveMovement.Equals("H")){
				switch(data[1]){
					case 'L' : definition.moveType = Constant.EnemyMovePattern.LeftToRight;
								break;
					case 'R' : definition.moveType = Constant.EnemyMovePattern.RightToLeft;
								break;
					default : definition.moveType = Constant.EnemyMovePattern.LeftToRight; break;
				
				}
			}else if(waveMovement.Equals("VD")){
				switch(data[1]){
					case 'L' : definition.moveType = Constant.EnemyMovePattern.DiagonalLeftCurveOut;
								break;
					case 'R' : definition.moveType = Constant.EnemyMovePattern.DiagonalRightCurveOut;
								break;
					default :	definition.moveType = Constant.EnemyMovePattern.DiagonalRightCurveOut; break;
				
				}
			}else if(waveMovement.Equals("BX")){
				switch(data[1]){
					case 'L' : definition.moveType = Constant.EnemyMovePattern.BoxLeft;
								break;
					case 'R' : definition.moveType = Constant.EnemyMovePattern.BoxRight;
								break;
					default :	definition.moveType = Constant.EnemyMovePattern.Box; break;
				
				}
			}else if(waveMovement.Equals("ZZ")){
				switch(data[1]){
					case 'L' : definition.moveType = Constant.EnemyMovePattern.ZigzagLeft;
								break;
					case 'R' : definition.moveType = Constant.EnemyMovePattern.ZigzagRight;
								break;
					default :	definition.moveType = Constant.EnemyMovePattern.Zigzag; break;
				
				}
			}else if(waveMovement.Equals("N")){
				//l1={"C":0,"L":-100,"R":100}
				definition.moveType = Constant.EnemyMovePattern.NoMovement;
				// spawnEnemy applies this offset through a temporary parent object; letters other
				// than C, L and R leave positionOffset unchanged.
				switch(data[1]){
					case 'C' : 
						definition.positionOffset = 0;
						break;
					case 'L' :
						definition.positionOffset = -100; 
						break;	
					case 'R' :
						definition.positionOffset = 100;
						break;
				}
			}else if(waveMovement.Equals("L")){
				switch(data[1]){
					case 'L' : definition.moveType = Constant.EnemyMovePattern.LShapeLeft;
								break;
					case 'R' : definition.moveType = Constant.EnemyMovePattern.LShapeRight;
								break;
					default :	definition.moveType = Constant.EnemyMovePattern.LShapeRight; break;
				
				}
			}else if(waveMovement.Equals("HD")){
				switch(data[1]){
					case 'L' : definition.moveType = Constant.EnemyMovePattern.HorizontalDiagonalLeft;
								break;
					case 'R' : definition.moveType =  Constant.EnemyMovePattern.HorizontalDiagonalRight;
								break;
					default :	definition.moveType = Constant.EnemyMovePattern.HorizontalDiagonalRight; break;
				
				}
			}else{
				
				// Any unrecognised movement code is read the same way as V.
				switch(data[1]){
					case 'C' : definition.moveType = Constant.EnemyMovePattern.TopToDown; 
						break;
					case 'L' : definition.moveType = Constant.EnemyMovePattern.TopToDownLeft;
								break;
					case 'R' : definition.moveType = Constant.EnemyMovePattern.TopToDownRight;
								break;
				}
			}
			
			
			definition.delayBetweenEachSpawn = groupInternalDelta;
			return definition;
	}
	
	/// <summary>
	/// Takes one enemy from ObjectPool at this object's position, parents it here, activates it and
	/// attaches behaviour by type, then returns the instance.
	/// </summary>
	public GameObject spawnEnemy(EnemyDefinition enemy){
		if(enemy.type!=Constant.EnemyType.Bonus){
			// Clearing the flag here is what lets the wave wait in loadLevelFromFile end; bonus
			// enemies by themselves never clear it.
			pauseSpawning=false;
		}
		// Incremented for every spawned enemy, whatever its location.
		Constant.GroundEnemyCount++;
		GameObject instanceObj=null;
		if(enemy.location == Constant.EnemyLocation.AIR){
			// PrefabId is 1-based, so type 1 uses element 0.
			instanceObj = ObjectPool.Spawn<EnemyScript>(airEnemyPrefabs[enemy.PrefabId-1],transform.position).gameObject;
		}else if(enemy.location == Constant.EnemyLocation.GROUND){
			if(groundEnemyPrefabs[enemy.PrefabId-1]!=null){
				if(groundEnemyPrefabs==null||enemy==null ||groundEnemyPrefabs[enemy.PrefabId-1]==null||transform==null)
					Debug.Log("reported");
				else
					instanceObj = ObjectPool.Spawn<EnemyScript>(groundEnemyPrefabs[enemy.PrefabId-1],transform.position).gameObject;
			}
		}else{
			if(seaEnemyPrefabs[enemy.PrefabId-1]!=null)
				instanceObj = ObjectPool.Spawn<EnemyScript>(seaEnemyPrefabs[enemy.PrefabId-1],transform.position).gameObject;
		}
		if(instanceObj!=null){
			instanceObj.transform.parent = gameObject.transform;
			instanceObj.transform.position = transform.position;
			instanceObj.SetActive(true);
		}else{
			Debug.Log("Error");
		}
	// Pathtype0 and RandomWaypoint enemies get no position offset and no added component here.
	if(enemy.moveType!=Constant.EnemyMovePattern.Pathtype0 && enemy.moveType!=Constant.EnemyMovePattern.RandomWaypoint){
		// A non-zero offset puts the enemy under a new empty parent shifted from the spawn point:
		// along x for vertical patterns, along y for all others. N with R gives offset 100 and
		// NoMovement, so the parent sits 100 units above in y. That parent keeps Unity's default
		// name New Game Object, which EnemyScript.AnimationEnded looks for in order to destroy it.
		if(enemy.positionOffset!=0){
			if(enemy.moveType==Constant.EnemyMovePattern.DownToTop || enemy.moveType==Constant.EnemyMovePattern.TopToDown){
				GameObject tempParent = new GameObject();
				Vector3 temp = transform.position;
				temp.x+=enemy.positionOffset;
				instanceObj.transform.parent =tempParent.transform;
				tempParent.transform.position = temp;
				instanceObj.transform.localPosition = Vector3.zero;
			}else{
				GameObject tempParent = new GameObject();
				Vector3 temp = transform.position;
				temp.y+=enemy.positionOffset;
				instanceObj.transform.parent =tempParent.transform;
				tempParent.transform.position = temp;
				instanceObj.transform.localPosition = Vector3.zero;
			}
				
		}
		// Path-following types get a RandomMovement playing the child of animationSources named
		// exactly like the pattern, such as TopToDownLeft; the name is printed first if no such
		// child exists.
		if(enemy.type ==Constant.EnemyType.Simple
		|| enemy.type ==Constant.EnemyType.MovingTracker
		|| enemy.type ==Constant.EnemyType.Tracker ){
			if(enemy.moveType!=Constant.EnemyMovePattern.NoMovement 
				&& enemy.moveType !=Constant.EnemyMovePattern.Pathtype0 && enemy.moveType!=Constant.EnemyMovePattern.RandomWaypoint){
				
				if(animationSources.transform.FindChild(enemy.moveType.ToString())==null){
					print (enemy.moveType.ToString());
				}
				RandomMovement rm = instanceObj.AddComponent<RandomMovement>();
				rm.source = animationSources.transform.FindChild(enemy.moveType.ToString()).gameObject;
				rm.delay = 0;
				rm.time = animationSpeed;
				rm.startFromFirstPoint = true;
				// Non-air enemies on these patterns use time 50 and neither follow the source as a
				// path nor rotate.
				if(enemy.location!=Constant.EnemyLocation.AIR){
					rm.time=50;
					rm.useSourceAsPath=false;
					rm.rotateWithPath=false;
				}
			}
		} else if(enemy.type ==Constant.EnemyType.Sucider){
			SuciderMovementScript ssm = instanceObj.AddComponent<SuciderMovementScript>();
			ssm.speed=6;
			ssm.tolerance=35f;
		} else if(enemy.type ==Constant.EnemyType.Teleporter){
			TeleportScript ts = instanceObj.AddComponent<TeleportScript>();
			ts.delay=3f;
			ts.loop=true;
			// Teleporters read their points from the scene object ZigzagTeleport, with delay 3 and
			// looping.
			ts.source =GameObject.Find("ZigzagTeleport");
		}else if(enemy.type ==Constant.EnemyType.FadeIn){
			// FadeIn air enemies follow the TopToDown source as a rotating path from where they
			// are, instead of jumping to its first point.
			if(enemy.location == Constant.EnemyLocation.AIR){
				RandomMovement rm = instanceObj.AddComponent<RandomMovement>();
				rm.source = animationSources.transform.FindChild(Constant.EnemyMovePattern.TopToDown.ToString()).gameObject;
				rm.delay = 0;
				rm.time = animationSpeed;
				rm.useSourceAsPath=true;
				rm.rotateWithPath=true;
				rm.rotationOffset=-90;
				rm.rotationTolerance=240;
				rm.startFromFirstPoint = false;
			}
			// Every FadeIn enemy starts 100 units higher in its own frame and fades at speed 4 in
			// the air or 0.25 elsewhere.
			instanceObj.transform.Translate(0,100,0);
			FadeInScript fs =  instanceObj.AddComponent<FadeInScript>();
			fs.fadeSpeed=4;
			if(enemy.location != Constant.EnemyLocation.AIR){
				fs.fadeSpeed = 0.25f;
			}
		}else if(enemy.type ==Constant.EnemyType.Bonus){
			// Bonus enemies get this handler as their spawner.
			instanceObj.GetComponent<BonusEnemyScript>().spawner=this;
		}
}
	return instanceObj;

	}
	
	/// <summary>
	/// Each definition gets its own coroutine, so groups overlap when groupExternalDelta is shorter
	/// than a group's run time.
	/// </summary>
	public void spawnEnemyFromDefinition(EnemyDefinition enemy){
		StartCoroutine(spawnGroup(enemy));
	}
	
	/// <summary>
	/// Spawns count copies, waiting delayBetweenEachSpawn after each; with 0.2 and count 3 the last
	/// appears 0.4 seconds after the first.
	/// </summary>
	IEnumerator spawnGroup(EnemyDefinition enemy){
		for (int i=0;i<enemy.count;i++){
			spawnEnemy(enemy);
			yield return new WaitForSeconds(enemy.delayBetweenEachSpawn);
			
		}
	}
}
