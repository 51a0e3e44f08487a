using UnityEngine;

public enum ScreenTouchType {
	Touch,
	Mouse
}

/// <summary>
/// Reads the primary touch (the mouse off device) and reports its start, moves and end to the
/// subclass. The work is done in LateUpdate so subclasses keep Start and Update for themselves.
/// </summary>
public abstract class TouchHandler : MonoBehaviour {

#if UNITY_ANDROID || UNITY_IPHONE
	const ScreenTouchType TOUCH_TYPE = ScreenTouchType.Touch;
#else
	const ScreenTouchType TOUCH_TYPE = ScreenTouchType.Mouse;
#endif

	private Vector3 lastPosition;
	private float touchStartTime;

	protected abstract void OnTouchStart(Vector3 tapPosition, ScreenTouchType touchType);
	protected abstract void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType);
	protected abstract void OnTouchEnd(Vector3 tapPosition, float duration, ScreenTouchType touchType);

	void LateUpdate () {
		Vector3 position = Input.mousePosition;
		// Real time, so a touch is timed while the game is paused too.
		float duration = Time.realtimeSinceStartup - touchStartTime;
		if(Input.GetMouseButtonDown(0)){
			touchStartTime = Time.realtimeSinceStartup;
			lastPosition = position;
			OnTouchStart(position, TOUCH_TYPE);
		}else if(Input.GetMouseButton(0) && position != lastPosition){
			OnTouchMoved(position, position - lastPosition, duration, TOUCH_TYPE);
			lastPosition = position;
		}
		if(Input.GetMouseButtonUp(0))
			OnTouchEnd(position, duration, TOUCH_TYPE);
	}

	/// <summary>
	/// The object whose collider lies under the screen point, or null. Screen and world units are
	/// the same here.
	/// </summary>
	protected GameObject GetTouchedGameObj(Vector3 pPosition)
	{
		RaycastHit hit;
		if(Physics.Raycast(new Ray(new Vector3(pPosition.x, pPosition.y, -1000), Vector3.forward), out hit))
			return hit.collider.gameObject;
		return null;
	}
}
