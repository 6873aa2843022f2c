// Stands in for the Unity engine (UnityEngine): not Unity's code, only the math, time, settings,
// scene, audio, animation and physics members that the scripts in src/ call, working plainly.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal N.Vector3 v { get { return new N.Vector3(x, y, z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.v + b.v); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.v - b.v); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.v * d); }
		public static float Distance(Vector3 a, Vector3 b) { return N.Vector3.Distance(a.v, b.v); }
	}

	public struct Quaternion
	{
		N.Quaternion q;
		internal static readonly Quaternion identity = new Quaternion { q = N.Quaternion.Identity };

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion { q = N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)) };
		}
		// Turns +z (forward) to face the given direction, y up.
		public static Quaternion LookRotation(Vector3 forward)
		{
			if (forward.v.Length() < 1e-6f)
				return identity;
			var d = N.Vector3.Normalize(forward.v);
			return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(d.X, d.Z), -MathF.Asin(d.Y), 0) };
		}
		public static Vector3 operator *(Quaternion r, Vector3 p) { return new Vector3(N.Vector3.Transform(p.v, r.q)); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Fixed at 0.02 s per frame times timeScale; in Unity, deltaTime is the measured frame
		/// time.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
		internal static double time;
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Log("" + message); }
		/// <summary>
		/// Does nothing in this stub; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	// Kept in memory for one run of the host.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return ints.TryGetValue(key, out var value) ? value : defaultValue;
		}
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(int index) { Host.pending = index; }
		public static void LoadLevel(string name) { LoadLevel(Array.IndexOf(Host.Scenes, name)); }
		public static void LoadLevelAsync(int index) { LoadLevel(index); }
		/// <summary>
		/// Only logs the address; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Host.Log("OpenURL " + url); }
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public enum PlayMode { StopAll }
	public class AnimationClip : Object { }
	public class AnimationState { public AnimationClip clip; }

	// There are no clips to load: every name has a state of its own.
	public class Animation : Component
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name))
					states[name] = new AnimationState { clip = new AnimationClip { name = name } };
				return states[name];
			}
		}
		/// <summary>
		/// Sets clip to the named one at once, with no fade. In Unity, clip is the default clip,
		/// and Play and CrossFade leave it unchanged.
		/// </summary>
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { clip = this[animation].clip; }
		public void Play(string animation) { clip = this[animation].clip; }
	}

	public class Camera : Component { }
	public class Collider : Component { }
	public class CapsuleCollider : Collider
	{
		public float height = 2, radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		// Each collider is taken as a sphere of its radius around its object; one the ray starts
		// inside is passed over.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			var d = N.Vector3.Normalize(direction.v);
			var nearest = maxDistance;
			foreach (var c in Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<CapsuleCollider>()))
			{
				var o = c.transform.position.v - origin.v;
				var along = N.Vector3.Dot(o, d);
				var r2 = c.radius * c.radius;
				var h = r2 - (o.LengthSquared() - along * along);
				if (o.LengthSquared() <= r2 || along < 0 || h < 0)
					continue;
				var at = along - MathF.Sqrt(h);
				if (at <= nearest)
				{
					nearest = at;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}
}
