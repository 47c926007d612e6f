// Stand-in for the engine, which can't be had here: the scene's objects, their components and the
// frame loop, with only what the game's scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	/// <summary>
	/// The live objects of the scene and the frame loop, which the host calls in the engine's place.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>The level that Application.LoadLevel asked for, or null.</summary>
		public static string level;

		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float until)> waiting =
			new List<(MonoBehaviour, IEnumerator, float)>();

		static List<Component> Live() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();

		/// <summary>Calls Awake, then Start, once for each new script of the active objects.</summary>
		public static void StartNew()
		{
			List<MonoBehaviour> fresh = Live().OfType<MonoBehaviour>().Where(started.Add).ToList();
			fresh.ForEach(b => b.Call("Awake"));
			fresh.ForEach(b => b.Call("Start"));
		}

		/// <summary>
		/// One frame: the physics step, with what the physics reports (given by the host), then update,
		/// the coroutines whose wait is over, and late update.
		/// </summary>
		public static void Frame(Action physics = null)
		{
			StartNew();
			Live().OfType<Rigidbody>().ToList().ForEach(r => r.torque = new Vector3(0, 0, 0));
			Live().ForEach(c => c.Call("FixedUpdate"));
			physics?.Invoke();
			Live().ForEach(c => c.Call("Update"));
			foreach (var w in waiting.ToList())
				if (w.owner.gameObject.activeSelf && Time.time >= w.until && waiting.Remove(w))
					Run(w.owner, w.routine);
			Live().ForEach(c => c.Call("LateUpdate"));
			Time.time += Time.deltaTime;
		}

		/// <summary>Runs a coroutine to its next wait.</summary>
		internal static void Run(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				waiting.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		/// <summary>Takes every object out of the scene.</summary>
		public static void Clear()
		{
			objects.Clear();
			started.Clear();
			waiting.Clear();
		}
	}

	public class Object
	{
		public string name;

		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject)
				Engine.objects.Remove(gameObject);
		}
	}

	public class GameObject : Object
	{
		public string tag;
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public Transform transform => GetComponent<Transform>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Collider collider => GetComponent<Collider>();
		public HingeJoint hingeJoint => GetComponent<HingeJoint>();

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>The live, active object of that name, or null.</summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

		/// <summary>Calls the named method on each of the object's components that has it.</summary>
		public void SendMessage(string methodName, object value = null,
			SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component component in components.ToList())
				received |= component.Call(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>The object has no children here, so this reaches its own components only.</summary>
		public void BroadcastMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public AudioSource audio => gameObject.audio;
		public Collider collider => gameObject.collider;
		public HingeJoint hingeJoint => gameObject.hingeJoint;

		/// <summary>Whether the component's object is active.</summary>
		public bool active
		{
			get => gameObject.activeSelf;
			set => gameObject.SetActive(value);
		}

		/// <summary>Calls the named method if this component has it, with the value if it takes one.</summary>
		internal bool Call(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null,
				method.GetParameters().Length == 0 ? null : new[] { value }, null);
			return method != null;
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);

		public static void print(object message) => Debug.Log(message);
	}

	/// <summary>A wait in scaled time, so it does not end while timeScale is 0.</summary>
	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale;
		public Vector3 eulerAngles;

		/// <summary>Turns a direction by eulerAngles: about z, then x, then y.</summary>
		public Vector3 TransformDirection(Vector3 direction)
		{
			Turn(ref direction.x, ref direction.y, eulerAngles.z);
			Turn(ref direction.y, ref direction.z, eulerAngles.x);
			Turn(ref direction.z, ref direction.x, eulerAngles.y);
			return direction;
		}

		static void Turn(ref float a, ref float b, float degrees)
		{
			double radians = degrees * Math.PI / 180, cos = Math.Cos(radians), sin = Math.Sin(radians);
			(a, b) = ((float)(a * cos - b * sin), (float)(a * sin + b * cos));
		}
	}

	public static class Debug
	{
		/// <summary>Writes to standard error, the engine's log.</summary>
		public static void Log(object message) => Console.Error.WriteLine(message);
	}
}
