// Plain stand-in for the iTween tweening library, written for this project: each tween is an iTween component on its target.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutSine }

	enum Kind { Move, Rotate, Scale, Shake }

	Kind kind;
	Vector3 from, to;
	float duration, elapsed;
	bool sine;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		// Only position, time and easeType are read, and any EaseType value gives sine easing;
		// iTween itself reads many more keys, such as delay and oncomplete.
		Launch(target, Kind.Move, (Vector3)args["position"], (float)args["time"], args["easeType"] is EaseType);
	}

	/// <summary>
	/// These overloads ease linearly in this stub, while iTween applies its default ease type.
	/// </summary>
	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Launch(target, Kind.Move, position, time, false);
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		Launch(target, Kind.Rotate, rotation, time, false);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Launch(target, Kind.Scale, scale, time, false);
	}

	public static void ShakeScale(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Kind.Shake, amount, time, false);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			End(tween);
	}

	static void End(iTween tween)
	{
		tween.enabled = false;
		Destroy(tween);
	}

	static void Launch(GameObject target, Kind kind, Vector3 to, float time, bool sine)
	{
		// A new tween of a kind replaces the running one of that kind.
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.kind == kind)
				End(old);
		iTween tween = target.AddComponent<iTween>();
		Transform t = target.transform;
		tween.kind = kind;
		tween.from = kind == Kind.Move ? t.position : kind == Kind.Rotate ? t.eulerAngles : t.localScale;
		tween.to = to;
		tween.duration = time;
		tween.sine = sine;
	}

	static float Angle(float a, float b, float e)
	{
		return a + (((b - a) % 360 + 540) % 360 - 180) * e;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float p = duration > 0 ? System.Math.Min(1f, elapsed / duration) : 1f;
		float e = sine ? (1 - (float)System.Math.Cos(System.Math.PI * p)) / 2 : p;
		if (kind == Kind.Move)
			transform.position = Vector3.Lerp(from, to, e);
		else if (kind == Kind.Rotate)
			transform.eulerAngles = new Vector3(Angle(from.x, to.x, e), Angle(from.y, to.y, e), Angle(from.z, to.z, e));
		else if (kind == Kind.Scale)
			transform.localScale = Vector3.Lerp(from, to, e);
		else
			transform.localScale = p < 1 ? from + new Vector3(Random.Range(-to.x, to.x), Random.Range(-to.y, to.y), Random.Range(-to.z, to.z)) * (1 - p) : from;
		if (p >= 1)
			End(this);
	}
}
