// A plain stand-in for the Unity engine's built-in components and assets, written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;

		internal bool Contains(float x, float y, BoxCollider other)
		{
			Vector3 p = transform.position + Vector3.Scale(transform.lossyScale, center);
			Vector3 s = Vector3.Scale(transform.lossyScale, size);
			Vector3 o = other == null ? Vector3.zero : Vector3.Scale(other.transform.lossyScale, other.size);
			return System.Math.Abs(x - p.x) * 2 < System.Math.Abs(s.x) + System.Math.Abs(o.x)
				&& System.Math.Abs(y - p.y) * 2 < System.Math.Abs(s.y) + System.Math.Abs(o.y);
		}

	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// The body is empty, so nothing happens, while Unity's WakeUp takes a sleeping body out of
		/// its sleep.
		/// </summary>
		public void WakeUp() { }
	}

	public class Material
	{
		public readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Only a flag is set, so isPlaying stays true until Pause, while Unity turns it false once
		/// a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length = 1;
		public List<AnimationEvent> events = new List<AnimationEvent>();
		// The stand-in's curve: local positions spread evenly over the clip.
		public List<Vector3> positions = new List<Vector3>();
		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public float time, speed = 1;
		internal bool playing, fresh;
		public float length { get { return clip.length; } }
	}

	public class Animation : MonoBehaviour
	{
		public AnimationClip clip;
		public List<AnimationClip> clips = new List<AnimationClip>();
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] { get { return State(name); } }

		/// <summary>
		/// The default clip plays every time the component is enabled, and there is no
		/// playAutomatically setting to turn this off as Unity has.
		/// </summary>
		void OnEnable() { if (clip != null) Play(clip.name); }

		AnimationState State(string name)
		{
			AnimationState state;
			if (!states.TryGetValue(name, out state))
			{
				AnimationClip found = clips.Find(c => c.name == name);
				if (found == null) return null;
				states[name] = state = new AnimationState { clip = found };
			}
			return state;
		}

		public void AddClip(AnimationClip newClip, string newName)
		{
			if (newClip == null) return;
			clips.RemoveAll(c => c.name == newName);
			AnimationClip copy = new AnimationClip { name = newName, length = newClip.length, events = newClip.events, positions = newClip.positions };
			clips.Add(copy);
			states.Remove(newName);
		}

		public bool Play() { return Play(clip != null ? clip.name : clips.Count > 0 ? clips[0].name : ""); }
		public bool Play(string name)
		{
			AnimationState state = State(name);
			if (state == null) return false;
			foreach (AnimationState other in states.Values) other.playing = false;
			state.playing = state.fresh = true;
			Engine.animations.Add(this);
			return true;
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states.Values) if (s.playing) return true;
				return false;
			}
		}

		internal void Step(float dt)
		{
			foreach (AnimationState s in new List<AnimationState>(states.Values))
			{
				if (!s.playing) continue;
				float from = s.time, to = s.time + dt * s.speed;
				bool first = s.fresh;
				s.fresh = false;
				bool ended = s.speed >= 0 ? to >= s.length : to <= 0;
				s.time = Mathf.Clamp(to, 0, s.length);
				int keys = s.clip.positions.Count;
				if (keys > 1)
				{
					float at = s.time / s.length * (keys - 1);
					int k = Math.Min((int)at, keys - 2);
					transform.localPosition = Vector3.Lerp(s.clip.positions[k], s.clip.positions[k + 1], at - k);
				}
				if (ended) { s.playing = false; s.time = s.speed >= 0 ? 0 : s.length; }
				foreach (AnimationEvent e in s.clip.events.ToArray())
				{
					bool crossed = s.speed >= 0 ? (e.time > from || first && e.time == from) && e.time <= to
						: (e.time < from || first && e.time == from) && e.time >= to;
					if (crossed) gameObject.SendMessage(e.functionName);
				}
			}
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		// The game is 2D: a ray along z hits the nearest enabled box that holds its x and y.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			// Unlike Unity, only the ray's origin x and y and the sign of its z direction count,
			// and the hit carries just the collider, with no point or distance.
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (BoxCollider box in Engine.Colliders())
			{
				float depth = (box.transform.position.z - ray.origin.z) * System.Math.Sign(ray.direction.z);
				if (depth >= 0 && depth < best && box.Contains(ray.origin.x, ray.origin.y, null))
				{
					best = depth;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}
	}

	public sealed class Coroutine { internal bool done; }
	public sealed class WaitForEndOfFrame { }
	public sealed class WaitForFixedUpdate { }
	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
