using UnityEngine;

public class Boss5GlowHandler : MonoBehaviour {

	/// <summary>
	/// Alpha climbs to 1 at intensity per second, then falls back; once below 0 the object destroys
	/// itself.
	/// </summary>
	private tk2dSprite target;
	private Color color;
	private float offset = 1f;

	public float intensity=1f;

	// Use this for initialization
	void Start () {
		target = GetComponent<tk2dSprite>();
		color = target.color;
		// Starts invisible regardless of the sprite's alpha.
		color.a = 0;
	}
	// Update is called once per frame
	void Update () {
		color.a += offset * intensity * Time.deltaTime;
		if(color.a > 1)
		{
			color.a = 1;
			offset = -1;
		}else if (color.a<0)
			Object.Destroy(gameObject);
		target.color = color;
	}

}
