// The stand-in's own frame loop (not a Unity name), written for this project: the host and the tests drive the game with it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public Coroutine handle = new Coroutine();
			public object wait;
			public float resumeAt;
			public int frame;
		}

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string methodName;
			public float at, repeat;
			public Invocation(MonoBehaviour owner, string methodName, float time, float repeat)
			{
				this.owner = owner; this.methodName = methodName; at = Time.time + time; this.repeat = repeat;
			}
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly HashSet<Animation> animations = new HashSet<Animation>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
		static bool nextPointerDown, endOfFrame;
		static Vector3 nextPointer;
		static int building, frameCount;
		internal static string pendingLevel;

		public static Action<string> SceneLoader;
		public static bool QuitRequested;
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) Kill(go);
			objects.Clear(); behaviours.Clear(); pending.Clear(); routines.Clear(); invokes.Clear();
			animations.Clear(); doomed.Clear(); touching.Clear(); nextKeys.Clear(); Input.keysDown.Clear();
			Resources.assets.Clear(); Exceptions.Clear(); PlayerPrefs.Forget();
			Input.pointerDown = Input.pointerWasDown = nextPointerDown = false;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			building = frameCount = 0;
			pendingLevel = Application.loadedLevelName = null;
			SceneLoader = null;
			QuitRequested = false;
		}

		public static void RegisterResource(string name, Object asset) { Resources.assets[name] = asset; }
		public static void PressKey(KeyCode key) { nextKeys.Add(key); }
		public static void SetPointer(Vector3 position, bool down) { nextPointer = position; nextPointerDown = down; }
		public static IEnumerable<KeyValuePair<string, string>> Prefs() { return new SortedDictionary<string, string>(PlayerPrefs.Values); }
		public static GameObject[] Roots() { return objects.FindAll(go => go.transform.parent == null).ToArray(); }

		// An object that is not part of any scene, as Unity's prefab assets: never updated, found or unloaded.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			objects.Remove(go);
			return go;
		}

		// Runs a scene's construction: Awake and OnEnable wait until every field is set.
		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally
			{
				if (--building == 0)
				{
					MonoBehaviour[] ready = pending.ToArray();
					pending.Clear();
					foreach (MonoBehaviour b in ready) Refresh(b);
				}
			}
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f && !QuitRequested; t += 1 / 30f) Frame();
		}

		/// <summary>
		/// Unlike Unity, each call is one frame of a fixed length scaled by Time.timeScale, and
		/// FixedUpdate is never called. realtimeSinceStartup also moves on by dt rather than by the
		/// wall clock.
		/// </summary>
		public static void Frame(float dt = 1 / 30f)
		{
			frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += dt;
			Input.pointerWasDown = Input.pointerDown;
			Input.pointerDown = nextPointerDown;
			Input.mousePosition = nextPointer;
			Input.keysDown.Clear();
			Input.keysDown.UnionWith(nextKeys);
			nextKeys.Clear();

			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && !b.started) { b.started = true; Call(b, "Start", null); }
			Triggers();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && b.started) Call(b, "Update", null);
			Resume();
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.owner.destroyed) invokes.Remove(i);
				else if (Time.time >= i.at && invokes.Contains(i))
				{
					if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
					Call(i.owner, i.methodName, null);
				}
			}
			foreach (Animation a in new List<Animation>(animations))
			{
				if (a.destroyed || !a.isPlaying) animations.Remove(a);
				else if (a.enabled && a.gameObject.activeInHierarchy) a.Step(Time.deltaTime);
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && b.started) Call(b, "LateUpdate", null);
			endOfFrame = true;
			Resume();
			endOfFrame = false;

			while (doomed.Count > 0)
			{
				Object o = doomed[0];
				doomed.RemoveAt(0);
				Kill(o);
			}
			if (pendingLevel != null) LoadNow();
		}

		static void LoadNow()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in Roots()) if (!go.keep) Kill(go);
			Application.loadedLevelName = name;
			if (SceneLoader == null) Debug.LogError("Level '" + name + "' is not known");
			else Build(() => SceneLoader(name));
		}

		internal static void QueueDestroy(Object o) { if (!doomed.Contains(o)) doomed.Add(o); }

		static void Kill(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform) Kill(child.gameObject);
				foreach (Component c in go.components.ToArray()) Kill(c);
				go.transform.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
				go.destroyed = true;
				return;
			}
			Component component = (Component)o;
			if (component is Transform) return;
			MonoBehaviour b = component as MonoBehaviour;
			if (b != null)
			{
				if (b.live) { b.live = false; Call(b, "OnDisable", null); }
				if (b.awoken) Call(b, "OnDestroy", null);
				behaviours.Remove(b);
				routines.RemoveAll(r => r.owner == b);
				invokes.RemoveAll(i => i.owner == b);
			}
			component.destroyed = true;
			component.gameObject.components.Remove(component);
		}

		internal static void Added(MonoBehaviour b)
		{
			behaviours.Add(b);
			Refresh(b);
		}

		internal static void Refresh(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) Refresh((MonoBehaviour)c);
			foreach (Transform child in go.transform) Refresh(child.gameObject);
		}

		// Brings a behaviour's Awake, OnEnable and OnDisable up to date with its object and its enabled flag.
		internal static void Refresh(MonoBehaviour b)
		{
			if (b.destroyed) return;
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.awoken)
			{
				if (building > 0) { if (!pending.Contains(b)) pending.Add(b); return; }
				b.awoken = true;
				Call(b, "Awake", null);
			}
			if (!active) routines.RemoveAll(r => r.owner == b);
			bool live = active && b.enabled && b.awoken && !b.destroyed;
			if (live == b.live) return;
			b.live = live;
			Call(b, live ? "OnEnable" : "OnDisable", null);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && found == null) found = m;
			methods[key] = found;
			return found;
		}

		internal static void Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return;
			try
			{
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 1 && arg is string && p[0].ParameterType != typeof(string) && p[0].ParameterType != typeof(object))
					arg = p[0].ParameterType.IsEnum ? Enum.Parse(p[0].ParameterType, (string)arg) : Convert.ChangeType(arg, p[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
				object result = m.Invoke(b, p.Length == 0 ? null : new[] { arg });
				if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static void Report(Exception e)
		{
			Exceptions.Add(e);
			Console.WriteLine("Exception: " + e);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = owner, body = body };
			if (Step(r)) routines.Add(r);
			return r.handle;
		}

		static bool Step(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) { r.handle.done = true; return false; }
			}
			catch (Exception e)
			{
				Report(e);
				r.handle.done = true;
				return false;
			}
			r.wait = r.body.Current;
			r.frame = frameCount + (endOfFrame && r.wait is WaitForEndOfFrame ? 1 : 0);
			if (r.wait is WaitForSeconds) r.resumeAt = Time.time + ((WaitForSeconds)r.wait).seconds;
			return true;
		}

		static void Resume()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r)) continue;
				bool due;
				// A WaitForFixedUpdate, like null or any other yield, takes the last branch and
				// resumes on the next frame, not after a physics step as in Unity.
				if (endOfFrame) due = r.wait is WaitForEndOfFrame && frameCount >= r.frame;
				else if (r.wait is WaitForEndOfFrame) due = false;
				else if (r.wait is WaitForSeconds) due = frameCount > r.frame && Time.time >= r.resumeAt;
				else if (r.wait is Coroutine) due = ((Coroutine)r.wait).done;
				else due = frameCount > r.frame;
				if (due && !Step(r)) routines.Remove(r);
			}
		}

		internal static List<BoxCollider> Colliders()
		{
			List<BoxCollider> list = new List<BoxCollider>();
			// Only BoxCollider is collected, so triggers and raycasts never find a component that
			// is just a Collider.
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is BoxCollider && c.enabled && !c.destroyed) list.Add((BoxCollider)c);
			return list;
		}

		// Each frame: OnTriggerEnter on the first frame two boxes overlap in x and y, OnTriggerStay after.
		static void Triggers()
		{
			List<BoxCollider> boxes = Colliders();
			int n = boxes.Count;
			float[] minX = new float[n], maxX = new float[n], minY = new float[n], maxY = new float[n];
			bool[] body = new bool[n];
			for (int i = 0; i < n; i++)
			{
				Transform t = boxes[i].transform;
				Vector3 scale = t.lossyScale;
				Vector3 p = t.position + Vector3.Scale(scale, boxes[i].center);
				Vector3 s = Vector3.Scale(scale, boxes[i].size);
				float hx = Math.Abs(s.x) / 2, hy = Math.Abs(s.y) / 2;
				minX[i] = p.x - hx; maxX[i] = p.x + hx; minY[i] = p.y - hy; maxY[i] = p.y + hy;
				body[i] = boxes[i].GetComponent<Rigidbody>() != null;
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider, bool)> contacts = new List<(Collider, Collider, bool)>();
			// Every overlap that has a Rigidbody on either box counts as a trigger, with no
			// isTrigger check as Unity makes. No OnCollision message is ever sent. A pair that
			// stops overlapping is simply dropped, with no OnTriggerExit as Unity would send.
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
					if ((body[i] || body[j]) && minX[i] < maxX[j] && minX[j] < maxX[i] && minY[i] < maxY[j] && minY[j] < maxY[i])
					{
						(Collider, Collider) pair = (boxes[i], boxes[j]);
						now.Add(pair);
						contacts.Add((pair.Item1, pair.Item2, !touching.Contains(pair)));
					}
			touching = now;
			foreach (var (a, b, enter) in contacts)
			{
				string message = enter ? "OnTriggerEnter" : "OnTriggerStay";
				if (Touchable(a) && Touchable(b)) a.gameObject.SendMessage(message, b);
				if (Touchable(a) && Touchable(b)) b.gameObject.SendMessage(message, a);
			}
		}

		static bool Touchable(Collider c) { return c && c.enabled && c.gameObject.activeInHierarchy; }

		// A box switched off ends its contacts: on again, it enters anew.
		internal static void Untouch() { touching.RemoveWhere(p => !Touchable(p.Item1) || !Touchable(p.Item2)); }

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = null;
			Build(() =>
			{
				copy = CloneTree(source, null, map);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<object, object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			});
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.active = source.active;
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.localRotation = source.transform.localRotation;
			if (source.transform.localEulerAngles != go.transform.localEulerAngles) go.transform.localEulerAngles = source.transform.localEulerAngles;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				n.isEnabled = c.isEnabled;
				go.components.Add(n);
				map[c] = n;
				if (n is MonoBehaviour) Added((MonoBehaviour)n);
			}
			foreach (Transform child in source.transform) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// Copies what Unity serializes: public and [SerializeField] fields; references into the copied hierarchy follow it.
		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsNotSerialized)
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value == null || value is string || value.GetType().IsValueType) return value;
			if (map.TryGetValue(value, out mapped)) return mapped;
			if (value is Object) return value;
			if (value is Array)
			{
				Array source = (Array)value, copy = Array.CreateInstance(value.GetType().GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++) copy.SetValue(Remap(source.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) copy.Add(Remap(item, map));
				return copy;
			}
			if (value.GetType().IsSerializable && !(value.GetType().Namespace ?? "").StartsWith("System"))
			{
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(value.GetType());
				map[value] = copy;
				CopyFields(value, copy, value.GetType(), map);
				return copy;
			}
			// A dictionary, or any other System object that is not an array or a generic list, is
			// returned as it is, so the clone shares it with the original. Unity does not
			// serialize dictionaries, so its clone keeps the one its own field initializer made.
			return value;
		}
	}
}
