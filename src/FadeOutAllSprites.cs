using UnityEngine;

/// <summary>
/// Fades every listed sprite out together once, then disables itself.
/// </summary>
public class FadeOutAllSprites : MonoBehaviour
{
	public tk2dSprite[] sprites;
	Color color;
	float offset = -1f;
	public float intensity = 2f;
	// Use this for initialization
	void Start ()
	{
		// Color channels are 0 to 1, so alpha 255 is clamped to 1 on the first frame and the fade
		// starts from opaque.
		color = new Color(255,255,255,255);
	}
	
	// Update is called once per frame
	void Update ()
	{
		color.a += offset*intensity * Time.deltaTime;
		if(color.a > 1) 
		{
			color.a = 1;
			offset = -1f;
		}
		else if(color.a < 0) {
			// The disabled frame still writes its slightly negative alpha to the sprites below.
			this.enabled= false;
		}
		foreach(tk2dSprite sprite in sprites)
		sprite.color = color;
	}
}
