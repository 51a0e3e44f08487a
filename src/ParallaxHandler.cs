using UnityEngine;
using System.Collections;

/// <summary>
/// Scrolls a background by shifting its texture's y offset in an endless coroutine. Stars run at
/// half speed and custom-speed layers at a quarter, or an eighth with both set. After stopParallax,
/// speed shrinks 1 percent per step until the loop ends after Constant.BOSS_STOPTIME.
/// </summary>
public class ParallaxHandler : MonoBehaviour
{
    public float SPEED = 0.05185f;
    public bool isStar;
	public bool isCustomSpeed;
    private float yOffset;
	private	bool isStopping;

    void Start()
    {
        SPEED = isStar ? SPEED * 0.5f : SPEED;
		SPEED = (isCustomSpeed) ? SPEED * 0.25f : SPEED;
        StartCoroutine(startMovement());
    }

	public void stopParallax() {
		isStopping = true;
		Invoke("stopMovement", Constant.BOSS_STOPTIME);
	}

	public void stopMovement(){
		StopAllCoroutines();	
	}

    IEnumerator startMovement() {
		while (true)
		{
			yield return new WaitForEndOfFrame();
			if(isStopping) {
				SPEED = SPEED*0.99f;
			}
            yOffset -= SPEED * Time.deltaTime;
            // The remainder keeps the offset below 1 in magnitude, so it never grows without bound
            // while scrolling.
            yOffset %= 1;
            gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, yOffset));
            yield return Constant._sync(this);
        }
    }
}
