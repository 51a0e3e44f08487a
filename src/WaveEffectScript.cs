using UnityEngine;

/// <summary>
/// Moves each tail segment back and forth around its starting local position. The phase shifts
/// along the tail, so the segments form a wave.
/// </summary>
public class WaveEffectScript : MonoBehaviour {
	
	[SerializeField]
	GameObject[] TailSegments; // Array of GameObjects that represent Tail Segments. These are set in the Inspector.
	
	Vector2[] TailPos; // Array of Vector2s to keep track of the respective positions of Tail Segments.

	private float totalTime; // The total amount of time the GameObject has existed in the scene.
	private float timer; // Local time variable.
	private int randomCounter; // Keeps track of how many 'Random' types of WaveMotions have executed.
	private float RANDOM_MULTIPLIER = 1.0f; // The amount by which the TailSegments will move. Higher amounts make the motion larger.
	private bool isMoving = true; // Whether the entire Tail should be in motion. Used by other scripts. 
	
	void Start () {

		// Start positions are the center points of the wave; later position changes are not picked
		// up.
		TailPos = new Vector2[TailSegments.Length];
		
		for(int i = 0; i < TailSegments.Length; i++){
			
			TailPos[i] = new Vector2(TailSegments[i].transform.localPosition.x,TailSegments[i].transform.localPosition.y);
			
		}
	}

	void Update () {
		
		if(!isMoving) return;
		
		for(int i = 0; i < TailSegments.Length; i++){
			
			// Store the local position of each Tail Segment for simplicity.
			Vector3 localPos = TailSegments[i].transform.localPosition;				

			// Store the X & Y MAGNITUDEs of each Tail Segment for simplicity. 
			float xMag = TailSegments[i].GetComponent<TailDTO>().XMAGNITUDE * RANDOM_MULTIPLIER;
			float yMag = TailSegments[i].GetComponent<TailDTO>().YMAGNITUDE * RANDOM_MULTIPLIER;

			// Enact the wave formula upon each respective component of the local position.
	
			float xPos = wave(2*RANDOM_MULTIPLIER,TailPos[i].x,TailPos[i].x+xMag,((float)i/TailSegments.Length));
			float yPos = wave(4*RANDOM_MULTIPLIER,TailPos[i].y,TailPos[i].y+yMag,((float)i/TailSegments.Length));
			

			TailSegments[i].transform.localPosition = new Vector3(xPos,yPos,localPos.z);

		}		
	}
	// Wave Formula
    float wave(float time, float posFrom, float posTo, float offsetPercent) {
		
        // Swings between posFrom and posTo: from 0 to 10 it centers on 5 with a range of 5.
        // Time.time makes every instance share the same phase.
        float range			= (posTo - posFrom) / 2;
        float pos			= posFrom + range;
        float offset		= Time.time + (time * offsetPercent);
        float theta			= offset / time * 6.28318531f;
        float waveValue		= Mathf.Sin(theta);
        float wavePos		= pos + (waveValue * (range));

        return wavePos;
    }	
    // Whether the Tail is in motion. Called by external scripts.
	public void setMoving(bool flag){
		
		this.isMoving = flag;
		
	}
	
}
