/*
 * Builds the scrolling background for the current episode and places ground enemies on it. Start
 * loads the episode's patch prefabs from Resources as children of this object, subscribes to
 * EnvironmentItem's static spawn event and sea check, and creates pools for the carrier prefabs.
 * Each time a patch shows a new layout, it raises the event with its spawn points, and for
 * episodes 3 and 5 the ground enemy queue is placed onto them. stopEnvironmentCreation slows the
 * patches and later halts the first two.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnvironmentControllerScript : MonoBehaviour {

	private const string PrefabPrefix = "EnvEpisode";
	private EnvironmentItem Patch1;
	private EnvironmentItem Patch2;
	private EnvironmentItem Patch3;
	private EnvironmentItem Patch4;
	int SlotCount = 0;
    public EnemyScript Carrier1Prefab;
	public EnemyScript Carrier2Prefab;
	public EnemyScript TowerPrefab;
	public EnemyContaierHandler EnemySpawner;
	public int missCount = 0;
	public bool isFirstTimeSpawn = false;
	// Use this for initialization
	void Start ()
	{
		
		SpawnEnvironmentPrefab(Constant.CURRENT_EP);
	
		// Both hooks are static members of EnvironmentItem, so this instance stays subscribed
		// until OnDisable or OnDestroy removes it.
		EnvironmentItem.onEnvironmentSpawnedEvent += onEnvironmentCreated;
		EnvironmentItem.checkIsSeaEnviroment += isSeaEnviroment;
		if(Carrier1Prefab != null){
   			ObjectPool.CreatePool<EnemyScript>(Carrier1Prefab);
		}
   		if(Carrier2Prefab != null){
   			ObjectPool.CreatePool<EnemyScript>(Carrier2Prefab);
		}
	}
	public void stopEnvironmentCreation()
	{
		// Patch1 and Patch2 must exist here; only Patch3 and Patch4 are optional, since only
		// episode 3 creates them.
		Patch1.isStopping = true;
		Patch2.isStopping = true;
		if(Patch3 != null){
			Patch3.isStopping = true;
		}
		if(Patch4 != null){
			Patch4.isStopping = true;
		}
		
		// The patches keep moving as they slow down, and after BOSS_STOPTIME seconds StopAll ends
		// the movement coroutines of the first two.
		Invoke("StopAll", Constant.BOSS_STOPTIME);
	}
	
	public void stopEnvironmentSpawining()
	{
		Patch1.stopSpawning = true;
		Patch2.stopSpawning = true;
	}
	
	public void StopAll()
	{
		Patch1.StopAllCoroutines();
		Patch2.StopAllCoroutines();
	}
	
	void SpawnEnvironmentPrefab( int EpisodeNumber )
	{
		// Episodes other than 3 and 4 use two patches, 800 units apart at y 400 and 1200. Episode
		// 3 uses four layers with their own suffix, depth and speed, and episode 4 creates none.
		if(EpisodeNumber == 5){
			
			Patch1 	= getItem( EpisodeNumber, string.Empty, new Vector3( 240,400, -1 ) );
			Patch1.setYSpeed(100);
			Patch2 	= getItem( EpisodeNumber, string.Empty, new Vector3( 240,1200, -1 ) );
			Patch2.setYSpeed(100);
			
		}else if(EpisodeNumber == 3 ){
			
			Patch1 	= getItem( EpisodeNumber, "a", new Vector3( 240,400, -1 ) );
			Patch1.setYSpeed(40);
			Patch2 	= getItem( EpisodeNumber, "b", new Vector3( 240,400, -1.5f ) );
			Patch2.setYSpeed(40);
			Patch3 	= getItem( EpisodeNumber, "c", new Vector3( 240,1200, -1.8f ) );
			Patch3.setYSpeed(100);
			// Patch c picks from layouts 0 to 2 instead of 0 and 1.
			Patch3.setTotalEnviromentPatch(3);
			Patch4 	= getItem( EpisodeNumber, "d", new Vector3( 240,1200, -2 ) );
			Patch4.setYSpeed(200);
			
		}else if(EpisodeNumber == 4){
			
		}else{
			
			Patch1 	= getItem( EpisodeNumber, string.Empty, new Vector3( 240,400, -1 ) );
			Patch1.setYSpeed(100);
			
			Patch2 	= getItem( EpisodeNumber, string.Empty, new Vector3( 240,1200, -1 ) );
			Patch2.setYSpeed(100);
		}
	}
	
	EnvironmentItem getItem( int EpisodeNumber, string postFix, Vector3 posVect ){
		
		// For example, episode 3 with suffix a loads EnvEpisode3a.
		GameObject go = Instantiate (Resources.Load(PrefabPrefix + EpisodeNumber + postFix)) as GameObject;
		go.transform.parent = this.gameObject.transform;
		go.transform.localPosition = posVect;
		
		return go.GetComponent<EnvironmentItem>() as EnvironmentItem;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void onEnvironmentCreated( List<GameObject> pointList )
	{
		switch( Constant.CURRENT_EP ){
			case 1:
			break;
			
			case 2:
			break;
			
			case 3:
				SpawnGroundUnits( Constant.Theater.LAND, pointList );
			break;
			
			case 4:
			break;
			case 5:
				SpawnGroundUnits( Constant.Theater.LAND, pointList );
			break;
			
			default:
			break;
		}
		
		SlotCount = 0;
	}
	 /// <summary>
	 /// Runs two more land spawn passes, 0.2 seconds apart.
	 /// </summary>
	 private IEnumerator keepSpawining( Constant.Theater unitType, List<GameObject> pointList ){
	 	
		yield return new WaitForSeconds(.2f);
		SpawnGroundUnits( Constant.Theater.LAND, pointList );
		yield return new WaitForSeconds(.2f);
		SpawnGroundUnits( Constant.Theater.LAND, pointList );
	 }
	 
	public bool SpawnGroundUnits( Constant.Theater unitType, List<GameObject> pointList ){
		
		string tag = unitType == Constant.Theater.LAND ? Constant.TAG_GROUND : Constant.TAG_SEA;
		Queue<EnemyDefinition> Enemies = unitType == Constant.Theater.LAND ? EnemySpawner.groundEnemies : EnemySpawner.seaEnemies;
		
		// count is fixed before the loop and each pass dequeues one definition, so the whole queue
		// is used once. A definition with no matching free point is dropped, not requeued.
		for(int i = 0, count = Enemies.Count ; i < count ; i++)
		{
			var enemyDef = Enemies.Dequeue();
			GameObject spawnPoint = null;
			
			// PrefabId 1, 3 and 7 map to points named gun, Cannon and ground; any other id gets no
			// point.
			if(enemyDef.PrefabId == 1){
				spawnPoint = findGOByName(pointList,"gun");
			}else if(enemyDef.PrefabId == 3){
				spawnPoint = findGOByName(pointList,"Cannon");
			}else if(enemyDef.PrefabId == 7){
				spawnPoint = findGOByName(pointList,"ground");
			}
			
			if( spawnPoint ){
				
				// Parenting under the point marks it as used, since findGOByName skips points that
				// have children.
				var enemy = EnemySpawner.spawnEnemy( enemyDef );
				enemy.transform.parent = spawnPoint.transform;
				enemy.transform.localPosition = new Vector3( 0,0, -1 );
			}
		}
		
		
		return true;
	}

	int getEnemyCount( Queue<EnemyDefinition>  Enemies ){
		int total = 0;
		for(int i = 0 ; i < Enemies.Count ; i++)
		{
			EnemyDefinition enemyDef = EnemySpawner.groundEnemies.Dequeue();
			total += enemyDef.count;
		}
		return total;
	}
	
	void spawnCarrier( List<GameObject> pointList ){
		
		if(!hasMissedInitialSpawning()){
			return;
		}
		foreach( GameObject spawnPoint in pointList )
		{
			if(spawnPoint.name.Equals(Constant.TAG_CARRIER)){
				
				// An occupied carrier point ends the whole scan, not just this point.
				if(spawnPoint.transform.childCount != 0){
					return;
				}
				
				// Random.Range(0,10) gives 0 to 9, so 6 to 9 pick Carrier1 (four in ten) and 0 to
				// 5 pick Carrier2.
				GameObject e = ObjectPool.Spawn<EnemyScript>( Random.Range(0,10) > 5 ? Carrier1Prefab : Carrier2Prefab ).gameObject;
				e.collider.enabled = true;
				e.GetComponent<EnemyScript>().deathAnimation.gameObject.SetActive(false);
				e.renderer.enabled = true;
				e.transform.parent = spawnPoint.transform;
				e.transform.localPosition = new Vector3( 0,0, -1 );
				
				Constant.GroundEnemyCount ++;
			}
		}
	}
	
	void spawnTower( List<GameObject> pointList ){
		
		if(!hasMissedInitialSpawning()){
			return;
		}
		foreach( GameObject spawnPoint in pointList )
		{
			if(spawnPoint.name.Equals(Constant.TAG_TOWER)){
				
				if(spawnPoint.transform.childCount != 0){
					return;
				}
				
				GameObject e = ObjectPool.Spawn<EnemyScript>( TowerPrefab ).gameObject;
				e.transform.parent = spawnPoint.transform;
				e.transform.localPosition = new Vector3( 0,0, -1 );
				
				Constant.GroundEnemyCount ++;
			}
		}
	}
	
	public bool isSeaEnviroment()
	{
		// The environment counts as sea while any sea enemy definitions are still queued.
		return (EnemySpawner.seaEnemies.Count > 0);
	}
	
	public bool hasMissedInitialSpawning()
	{
		// Returns false on the first two calls and true from the third on. With missCount starting
		// at 0, the first two carrier or tower requests place nothing.
		if(missCount < 2){
			missCount ++;
			return false;
		}
		return true;
	}
	
	
	void OnDisable()
    {
		 EnvironmentItem.onEnvironmentSpawnedEvent -= onEnvironmentCreated;
         EnvironmentItem.checkIsSeaEnviroment -= isSeaEnviroment;
    }
	
    void OnDestroy()
    {
        EnvironmentItem.onEnvironmentSpawnedEvent -= onEnvironmentCreated;
        EnvironmentItem.checkIsSeaEnviroment -= isSeaEnviroment;
    }
 	
	
	
	public GameObject findGOByName( List<GameObject> pList, string pName	){
		foreach( GameObject obj in pList )
		{
			// Returns the first point with the exact name and no children, or null if there is
			// none.
			if(obj.name.Equals(pName) && obj.transform.childCount == 0){
				return obj;		
			}		
		}
		return null;
	}

}
