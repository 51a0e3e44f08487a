using UnityEngine;

/// <summary>
/// Pulses the sprite's alpha between 0 and 1 forever; intensity 1 means one full fade each way per
/// second.
/// </summary>
public class FadeInAndOutAnimation : MonoBehaviour
{
	tk2dSprite target;
	Color color;
	float offset = -1f;
	public float intensity = 1f;
	// Use this for initialization
	void Start ()
	{
		target = GetComponent<tk2dSprite>();
		color = target.color;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Overshoot past either bound is clamped and the direction reversed.
		color.a += offset*intensity * Time.deltaTime;
		if(color.a > 1) 
		{
			color.a = 1;
			offset = -1f;
		}
		else if(color.a < 0) {
			color.a = 0;
			offset = 1;
		}
		target.color = color;
	}
}
