// Plain stand-in for the ObjectPool / ObjectPoolExtensions pooling helper, written for this project.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
	// Inactive instances waiting for reuse, per prefab; and the prefab each pooled instance came from.
	static readonly Dictionary<Component, List<Component>> idle = new Dictionary<Component, List<Component>>(ReferenceEqualityComparer.Instance);
	static readonly Dictionary<Component, Component> origin = new Dictionary<Component, Component>(ReferenceEqualityComparer.Instance);

	public static void CreatePool<T>(T prefab) where T : Component
	{
		if (!idle.ContainsKey(prefab))
			idle[prefab] = new List<Component>();
	}

	public static T Spawn<T>(T prefab) where T : Component
	{
		return Spawn(prefab, prefab.transform.position);
	}

	public static T Spawn<T>(T prefab, Vector3 position) where T : Component
	{
		List<Component> list;
		if (!idle.TryGetValue(prefab, out list))
			return (T)Object.Instantiate(prefab, position, prefab.transform.rotation);
		// Instances destroyed with their scene are dropped.
		list.RemoveAll(c => c == null);
		T obj;
		if (list.Count > 0)
		{
			obj = (T)list[list.Count - 1];
			list.RemoveAt(list.Count - 1);
			obj.transform.position = position;
			obj.transform.rotation = prefab.transform.rotation;
		}
		else
		{
			obj = (T)Object.Instantiate(prefab, position, prefab.transform.rotation);
			origin[obj] = prefab;
		}
		obj.gameObject.SetActive(true);
		return obj;
	}

	public static void Recycle<T>(T obj) where T : Component
	{
		Component prefab;
		if (!origin.TryGetValue(obj, out prefab))
		{
			Object.Destroy(obj.gameObject);
			return;
		}
		List<Component> list = idle[prefab];
		if (!list.Contains(obj))
			list.Add(obj);
		obj.transform.parent = null;
		obj.gameObject.SetActive(false);
	}
}

public static class ObjectPoolExtensions
{
	public static void Recycle<T>(this T obj) where T : Component
	{
		ObjectPool.Recycle(obj);
	}
}
