/*
 * Steers an entity through a list of waypoints: the constructor loads four fixed points with
 * speeds, Start builds the path, and two seconds later a coroutine heads toward each point in
 * turn, recomputing velocity as each is reached and recycling the entity once it leaves bounds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WaypointScript : Entity {
	
	private const int MIN_WP = 3;
	private const int MAX_WP = 5;
	private const float SPEED = 3f;
	private const float DEFAULT_Z = 0f;
	
	int TotalWayPoints;
	
	List<Vector2> WPList;
	
	List<WayPointData> mDataList;
	
	int counter;
	
	float pAngle;
	
	/*Custom waypoints
	*/
	List<WayPointData> mList;
	
	bool isCustomWayPoint;
	
	public WaypointScript(){
		
		List<WayPointData> list = new List<WayPointData>();
		
		list.Add(new WayPointData(new Vector2(200,600),4));
		list.Add(new WayPointData(new Vector2(250,500),5));
		list.Add(new WayPointData(new Vector2(200,400),6));
		list.Add(new WayPointData(new Vector2(480,-285),7));

		mList = list;
		
		isCustomWayPoint = true;
		
	}
	
	void Start() {
		generateWayPoints();
	    	Invoke("letsMove", 2);
	}
	
	void letsMove() {
		StartCoroutine(startMovement());
	}
	
	public void generateWayPoints() {
		
		WPList = new List<Vector2>();
		
		// Integer Random.Range excludes the maximum, so this gives 3 or 4; custom waypoints then
		// replace it with the list count.
		TotalWayPoints = Random.Range(MIN_WP,MAX_WP);
		
		float s = Constant.SCREEN_HEIGHT/TotalWayPoints;

		float _y = 100;
		float _dir = -1;
		
		if(isCustomWayPoint) {
			mDataList = mList;
			TotalWayPoints = mDataList.Count;
		}
		
		calculateProjectile();
	   
	}
	
	private IEnumerator startMovement() {
		
		while (true) {

			if(counter > TotalWayPoints-1) {
	   			StopAllCoroutines();
	   		}else if(Mathf.Floor(getY()) <= mDataList[counter].Points.y) {
	   			
	   			// A point counts as reached once the floored y is at or below its y; x is not
	   			// checked.
	   			counter++;
	   			
	   			// After the last point the coroutine stops itself, so the entity stops moving.
	   			if(counter > TotalWayPoints-1) {
	   				StopAllCoroutines();
	   			}else{
	   				calculateProjectile();
	   			}

	   		}   
	   		//get next frame 
	   		yield return new WaitForEndOfFrame();       
	   		gameObject.transform.Translate(new Vector3(SpeedX, SpeedY, DEFAULT_Z));
			//Recycle
			if(isOutOfBound()){
				this.Recycle<WaypointScript>();
			}  
		}
	}
	
	
	/// <summary>
	/// Aims velocity straight at the current target: Atan2 gives the heading, and cos and sin split
	/// the waypoint's speed into per-frame X and Y steps, e.g. speed 5 straight down gives (0, -5).
	/// </summary>
	private void calculateProjectile() {
		
		//calculate the angle (in radians) of our current position, relating to our next point in the Vector2 list.
		pAngle = getAngle(mDataList[counter].Points, new Vector2(getX(),getY()));
		
		//Calculate cosine of an angle in radians
		SpeedX = Mathf.Cos(pAngle) * mDataList[counter].Speed;
		
		//Calculate sin of an angle in radians
		SpeedY = Mathf.Sin(pAngle) * mDataList[counter].Speed;
		
	}
	
	private float getAngle(Vector2 destVect, Vector2 startVect) {
		float deltaX = destVect.x - startVect.x;
		float deltaY = destVect.y - startVect.y;
		float radians = Mathf.Atan2(deltaY,deltaX);
		
		
		return radians;
	}
}
