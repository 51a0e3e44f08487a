/*
 * Fades the tk2dSprite on the same object in or out: FadeIn and FadeOut reset alpha to 0 or 1 and
 * set the direction, then Update moves alpha by fadeSpeed per second until it reaches the far end
 * and clears isFading.
 */
using UnityEngine;

public class FadeInOutController : MonoBehaviour {
	public bool isFading;
	tk2dSprite enemy;
	Color clr;
	public float fadeSpeed=1;
	public bool startTransparent=false;
	bool wasOutOfBounds;
	float offset=1f;
	// Use this for initialization
	void Start () {
		enemy = GetComponent<tk2dSprite>();
		clr = enemy.color;
		if(startTransparent) 
		{
			clr.a = 0;
			enemy.color=clr;
		}
	}
	public void FadeIn()
	{
		clr = enemy.color;
		clr.a=0;
		enemy.color=clr;
		offset=1;
		isFading=true;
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
			// At fadeSpeed 1, alpha moves by deltaTime each frame, so a full fade takes about one
			// second.
			clr.a+=Time.deltaTime*offset*fadeSpeed;
			enemy.color= clr;
			if(offset==1 && clr.a >=1 )
			{
				isFading=false;
			}
			else if(offset == -1 && clr.a <=0 )
			{
				isFading=false;
			}
		}
	}
}
