using UnityEngine;

/// <summary>
/// Plain holder for bullet id, sprite, speed and damage values.
/// </summary>
public class Bullet : MonoBehaviour {
	
	int bulletId;
	int spriteId;
	float speed;
	float damage;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	public void setProperties()
	{
		
	}
}
