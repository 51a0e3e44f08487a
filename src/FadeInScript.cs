/*
 * Fades the tk2dSprite on the same object in as soon as it starts, with its collider on while
 * visible. FadeOut runs the reverse, and Update turns the collider off once alpha reaches 0.
 */
using UnityEngine;

public class FadeInScript : MonoBehaviour {
	public bool isFading;
	tk2dSprite enemy;
	Color clr;
	public float fadeSpeed=0.001f;
	bool wasOutOfBounds;
	float offset=1;
	// Use this for initialization
	void Start () {
		enemy = GetComponent<tk2dSprite>();
		clr = enemy.color;
		clr.a = 0;
		enemy.color=clr;
		collider.enabled=false;
		FadeIn();
	}
	public void FadeIn()
	{
		clr = enemy.color;
		clr.a=0;
		enemy.color=clr;
		offset=1;
		isFading=true;
		collider.enabled=true;
		
	}
	public void FadeOut()
	{
		clr = enemy.color;
		clr.a=1;
		enemy.color=clr;
		offset=-1;
		isFading=true;
	}
	public bool isOutOfBound()
	{
		Vector3 position = gameObject.transform.position;
		if(position.x<0 || position.x>480f || position.y> 750f || position.y<0)
			return true;
		
		return false;
	}
	
	// Update is called once per frame
	void Update () {
		if(isFading)
		{
			{
				// At the default fadeSpeed of 0.001, alpha rises by only 0.001 per second, so a
				// fade-in takes about 1000 seconds unless the Inspector value is raised.
				clr.a+=Time.deltaTime*offset*fadeSpeed;
				enemy.color= clr;
				if(offset==1 && clr.a >=1 )
				{
					isFading=false;
				}
				else if(offset == -1 && clr.a <=0 )
				{
					isFading=false;
					collider.enabled=false;
				}
			}	
		}
	
	}
}
