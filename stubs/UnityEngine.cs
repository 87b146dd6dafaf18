// Stand-in for the Unity engine, which can't be had here: only the members the game and its start call.
// It keeps the scene's objects and runs the frames (Engine.Frame); nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		/// <summary>
		/// Only GameObjects can be copied here; a component fails the cast. Unity also accepts a
		/// component, clones its whole object and returns the copied component.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object { return ((GameObject)(Object)original).Clone() as T; }
		public static void Destroy(Object obj) { Engine.destroyed.Add((GameObject)obj); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		internal void RunAwake() { if(!awoken) { awoken = true; Engine.Call(this, "Awake"); } }
		/// <summary>
		/// MemberwiseClone copies fields shallowly, so a clone's fields still point at the
		/// original's objects. Unity's Instantiate remaps references inside the copied hierarchy to
		/// the copies.
		/// </summary>
		internal Component CopyTo(GameObject g) { Component c = (Component)MemberwiseClone(); c.gameObject = g; c.awoken = c.started = false; return c; }
	}

	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour { }

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			if(activeInHierarchy) c.RunAwake();
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		// Awake reaches the components of an object made active in the hierarchy, and its children's.
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if(!was && activeInHierarchy) Wake();
		}

		private void Wake()
		{
			components.ToList().ForEach(c => c.RunAwake());
			transform.children.Where(t => t.gameObject.activeSelf).ToList().ForEach(t => t.gameObject.Wake());
		}

		// The copy keeps activeSelf and has no parent.
		internal GameObject Clone()
		{
			GameObject g = new GameObject(name + "(Clone)") { activeSelf = activeSelf };
			g.components = components.Select(c => c.CopyTo(g)).ToList();
			g.transform = g.GetComponent<Transform>();
			g.transform.mParent = null;
			g.transform.children = new List<Transform>();
			transform.children.ForEach(t => t.gameObject.Clone().transform.parent = g.transform);
			if(g.activeInHierarchy) g.Wake();
			return g;
		}
	}

	public class Transform : Component
	{
		internal Transform mParent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;
		public Quaternion localRotation;
		public Transform parent { get { return mParent; } set { mParent?.children.Remove(this); mParent = value; value?.children.Add(this); } }
		public Vector3 position { get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Only the parents' positions are added here; Unity also applies their rotation and scale.
		/// </summary>
		public Vector3 TransformPoint(Vector3 point) { return position + point; }
		public void Translate(Vector3 translation) { localPosition += translation; }
		/// <summary>
		/// Does nothing here; Unity turns the transform to face the point.
		/// </summary>
		public void LookAt(Vector3 worldPosition) { }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return a + b * -1; }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return $"({x:0.#}, {y:0.#}, {z:0.#})"; }
	}

	public struct Quaternion { public static Quaternion identity { get { return new Quaternion(); } } }
	public struct Color { public float r, g, b, a; public static Color blue { get { return new Color { b = 1, a = 1 }; } } }
	public static class Time { public static float deltaTime, timeScale = 1; }
	public static class Gizmos { public static Color color; public static void DrawLine(Vector3 from, Vector3 to) { } }
	public static class Application { public static void CaptureScreenshot(string filename) { } }
	public class Camera : Behaviour { public static Camera main; public Camera() { main = this; } }
	public class TextAsset : Object { public string text; }
	public class BoxCollider : Behaviour { }
	public class AudioClip : Object { }
	public class AudioSource : Behaviour { public void PlayOneShot(AudioClip clip) { System.Console.WriteLine("♪ " + clip.name); } }

	// No assets ship with the game: a load gives an empty asset of that name.
	public static class Resources { public static T Load<T>(string path) where T : Object, new() { return new T { name = path }; } }

	public static class Random
	{
		private static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	// The stand-in's own: the scene's objects, and one frame at a time.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> destroyed = new List<GameObject>();

		public static void Frame(float deltaTime)
		{
			// The step is used as given, with timeScale ignored; Unity scales deltaTime by
			// timeScale.
			Time.deltaTime = deltaTime;
			List<Behaviour> live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.enabled).ToList();
			foreach(Behaviour b in live.Where(b => !b.started).ToList())
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach(Behaviour b in live.Where(b => b.enabled && b.gameObject.activeInHierarchy)) Call(b, "Update");
			destroyed.ForEach(Remove);
			destroyed.Clear();
		}

		private static void Remove(GameObject g)
		{
			g.transform.parent = null;
			objects.Remove(g);
			g.transform.children.ToList().ForEach(t => Remove(t.gameObject));
		}

		// Calls a parameterless method by name, private ones too, also where a base class declares it.
		public static void Call(object target, string method)
		{
			for(System.Type t = target.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				if(m != null)
				{
					// An exception from the called method leaves Frame or Execute and stops the
					// run. Unity logs it and goes on with the other scripts.
					m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
	}
}
