// Stands in for the Unity engine (UnityEngine): not Unity's code, only the object model that the
// scripts in src/ call, working plainly. The frame loop that drives it is Host.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}
		public static void Destroy(GameObject obj)
		{
			Destroy(obj, 0);
		}
		public static void Destroy(GameObject obj, float t)
		{
			Host.DestroyLater(obj, t);
		}
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
		/// <summary>
		/// Copies only this object's own components, shallowly, and not its children; Unity clones
		/// the whole hierarchy. Here the copy's Awake waits for the host's next frame, whereas
		/// Unity runs Awake during Instantiate.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.SetActive(original.activeSelf);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (var c in original.components.Where(c => !(c is Transform)))
			{
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				if (k is MonoBehaviour b)
				{
					b.state = 0;
					b.routines = new List<Routine>();
				}
				copy.components.Add(k);
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		bool active = true;
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SetActive(bool value)
		{
			active = value;
		}
		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}
		public T AddComponent<T>() where T : Component, new()
		{
			// The new component's Awake waits for the host's next frame; Unity calls it inside
			// AddComponent on an active object.
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}
		public void SendMessage(string methodName, object value)
		{
			var received = false;
			foreach (var c in components.OfType<MonoBehaviour>().ToList())
				received |= Host.Call(c, methodName, value);
			if (!received)
				Host.Log("SendMessage " + methodName + " has no receiver!");
		}
		public static GameObject Find(string name)
		{
			return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag)
		{
			return Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Animation animation { get { return gameObject.animation; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal int state; // 0 new, 1 awake, 2 started
		internal List<Routine> routines = new List<Routine>();

		public void StartCoroutine(IEnumerator routine)
		{
			var r = new Routine { steps = routine };
			if (Host.Step(this, r))
				routines.Add(r);
		}
	}

	class Routine
	{
		public IEnumerator steps;
		public double wake;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component
	{
		Vector3 local;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		public Vector3 position
		{
			// Adds only the parent's position and ignores its rotation and scale, which Unity
			// applies.
			get { return parent ? parent.position + local : local; }
			set { local = parent ? value - parent.position : value; }
		}
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
	}
}
