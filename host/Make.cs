/*
 * Builds scene objects in few calls: an object with position and components, texts, sprites,
 * colliders and position clips. Most helpers return their object, so calls chain, as in
 * Make.Obj(...).Tagged(...).Inactive(). Find looks an object up by root name, path or plain name.
 */
using System;
using UnityEngine;

// Small helpers that make the scenes' objects: an object with its components, a text, a sprite, a box.
public static class Make
{
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, params Type[] components)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the position, so x and y are local to the parent, or world
		// coordinates when there is none.
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		foreach (Type type in components) go.AddComponent(type);
		return go;
	}

	public static GameObject Tagged(this GameObject go, string tag)
	{
		go.tag = tag;
		return go;
	}

	public static GameObject Inactive(this GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	public static T Add<T>(this GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	// Sets a serialized field, public or private, as the scene file would.
	public static T Set<T>(this T component, string field, object value)
	{
		System.Reflection.FieldInfo info = null;
		// The search walks up from the runtime type, because GetField with NonPublic does not
		// return private fields declared on a base class. A name found on no type leaves info
		// null, and the next line then throws.
		for (Type t = component.GetType(); info == null && t != null; t = t.BaseType)
			info = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
		info.SetValue(component, value);
		return component;
	}

	public static TextMesh Text(string name, Transform parent, string text = "")
	{
		TextMesh mesh = Obj(name, parent).Add<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	public static tk2dSprite Sprite(string name, Transform parent, string sprite)
	{
		tk2dSprite s = Obj(name, parent).Add<tk2dSprite>();
		s.SetSprite(sprite);
		return s;
	}

	public static BoxCollider Box(this GameObject go, float width, float height, bool body = false)
	{
		BoxCollider box = go.Add<BoxCollider>();
		box.size = new Vector3(width, height, 1);
		if (body) go.Add<Rigidbody>();
		return box;
	}

	public static AnimationClip Clip(string name, float length, params Vector3[] positions)
	{
		AnimationClip clip = new AnimationClip { name = name, length = length };
		// The clip holds only its position points and length; callers pass them in order from
		// start to end.
		clip.positions.AddRange(positions);
		return clip;
	}

	public static Animation Anim(this GameObject go, params AnimationClip[] clips)
	{
		Animation animation = go.Add<Animation>();
		animation.clips.AddRange(clips);
		// The first clip becomes the default, which a caller can clear, as UIMain does.
		if (clips.Length > 0) animation.clip = clips[0];
		return animation;
	}

	// A root's name or a path from it ("UIMain/StoreMain"), else the first object of that name, inactive ones too.
	public static GameObject Find(string path)
	{
		// The path splits at its first slash only, so A/B/C looks under root A for the path B/C. A
		// root with the right name but without that child lets the loop try further roots of the
		// same name.
		string[] parts = path.Split(new[] { '/' }, 2);
		foreach (GameObject root in Engine.Roots())
			if (root.name == parts[0])
			{
				if (parts.Length == 1) return root;
				Transform t = root.transform.Find(parts[1]);
				if (t != null) return t.gameObject;
			}
		foreach (GameObject root in Engine.Roots())
		{
			// The fallback matches the whole string as one name, so a path with a slash only finds
			// an object named exactly that.
			GameObject found = Search(root.transform, path);
			if (found != null) return found;
		}
		return null;
	}

	static GameObject Search(Transform t, string name)
	{
		// The search is depth first and returns the first match it meets, parent before children.
		if (t.gameObject.name == name) return t.gameObject;
		foreach (Transform child in t)
		{
			GameObject found = Search(child, name);
			if (found != null) return found;
		}
		return null;
	}
}
