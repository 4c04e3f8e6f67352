// Stand-in for the Unity engine, not the engine: objects, components, transforms and the player
// loop that sends the scripts their messages, so that the project's scripts run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;
		
		public static implicit operator bool (Object o) {
			return o is not null && !o.destroyed;
		}
		
		public static void DestroyObject (Object o) {
			// Marks the object and its components destroyed and removes it from the scene at once,
			// while Unity's destroy takes effect after the current Update loop.
			o.destroyed = true;
			if(o is GameObject g) {
				Engine.objects.Remove(g);
				foreach(Component c in g.components) c.destroyed = true;
				foreach(Transform child in g.transform) DestroyObject(child.gameObject);
			}
		}
		
		public static void DontDestroyOnLoad (Object o) {
		}
	}
	
	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		
		public T GetComponent<T> () {
			return gameObject.GetComponent<T>();
		}
		
		public T GetComponentInChildren<T> () {
			T found = GetComponent<T>();
			foreach(Transform child in transform) {
				if(found != null) break;
				if(child.gameObject.activeSelf) found = child.GetComponentInChildren<T>();
			}
			return found;
		}
	}
	
	public class Behaviour : Component {
		bool _enabled = true;
		internal bool awoken, started, running;
		
		public bool enabled {
			get { return _enabled; }
			set { _enabled = value; Engine.Refresh(); }
		}
		
		internal void Send (string message) {
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
	
	public class MonoBehaviour : Behaviour {
		public static void print (object message) {
			Console.WriteLine(message);
		}
		
		/// <summary>
		/// Does nothing here; Unity stops the behaviour's running coroutines.
		/// </summary>
		public void StopAllCoroutines () {
		}
		
		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invoke { target = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}
	}
	
	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		bool _active = true;
		
		public Transform transform { get; }
		public bool activeSelf => _active;
		public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		
		public void SetActive (bool value) {
			_active = value;
			Engine.Refresh();
		}
		
		public T AddComponent<T> () where T : Component, new() {
			// Awake and OnEnable wait for the next Refresh, at the latest the next frame, whereas
			// Unity sends them during AddComponent on an active object.
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		
		public T GetComponent<T> () {
			return components.OfType<T>().FirstOrDefault();
		}
		
		public T[] GetComponents<T> () {
			return components.OfType<T>().ToArray();
		}
	}
	
	/// <summary>
	/// Keeps the world position and axes of its object; children keep theirs when the parent moves.
	/// </summary>
	public class Transform : Component, IEnumerable {
		public Vector3 position;
		public Vector3 right = new Vector3(1f, 0f, 0f), up = Vector3.up, forward = new Vector3(0f, 0f, 1f);
		readonly List<Transform> children = new List<Transform>();
		
		public Transform parent { get; private set; }
		public Transform root => parent == null ? this : parent.root;
		
		public void SetParent (Transform newParent) {
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
			Engine.Refresh();
		}
		
		public void LookAt (Vector3 target) {
			forward = (target - position).normalized;
			right = Vector3.Cross(Vector3.up, forward).normalized;
			up = Vector3.Cross(forward, right);
		}
		
		public void RotateAround (Vector3 point, Vector3 axis, float angle) {
			axis = axis.normalized;
			position = point + Rotate(position - point, axis, angle);
			right = Rotate(right, axis, angle);
			up = Rotate(up, axis, angle);
			forward = Rotate(forward, axis, angle);
		}
		
		static Vector3 Rotate (Vector3 v, Vector3 axis, float degrees) {
			double radians = degrees * Math.PI / 180.0;
			float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
			return v * cos + Vector3.Cross(axis, v) * sin + axis * (Vector3.Dot(axis, v) * (1f - cos));
		}
		
		public void Translate (Vector3 translation) {
			position = position + right * translation.x + up * translation.y + forward * translation.z;
		}
		
		public IEnumerator GetEnumerator () {
			return children.ToArray().GetEnumerator();
		}
	}
	
	/// <summary>
	/// The host's side of the stand-in: the scene, one frame a call, and what OnGUI drew.
	/// </summary>
	public static class Engine {
		internal class Invoke {
			public MonoBehaviour target;
			public string method;
			public float next, rate;
		}
		
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invoke> invokes = new List<Invoke>();
		public static readonly List<string> labels = new List<string>();
		static bool playing;
		
		static Engine () {
			Reset();
		}
		
		public static GameObject Find (string name) {
			return objects.FirstOrDefault(g => g.name == name);
		}
		
		public static List<T> Running<T> () {
			return Behaviours().Where(b => b.running).OfType<T>().ToList();
		}
		
		static List<Behaviour> Behaviours () {
			return objects.SelectMany(g => g.components).OfType<Behaviour>().ToList();
		}
		
		internal static void Refresh () {
			if(!playing) return;
			foreach(Behaviour b in Behaviours()) {
				if(!b.awoken && b.gameObject.activeInHierarchy) {
					b.awoken = true;
					b.Send("Awake");
				}
				bool runs = b.awoken && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
				if(runs != b.running) {
					b.running = runs;
					b.Send(runs ? "OnEnable" : "OnDisable");
				}
			}
		}
		
		public static void Frame () {
			playing = true;
			Refresh();
			// Each frame advances time by a fixed step, 1/targetFrameRate or 1/60 while that is
			// not positive, rather than by the real time passed, as Unity does.
			Time.deltaTime = Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 60f;
			Time.time += Time.deltaTime;
			foreach(Behaviour b in Behaviours()) {
				if(b.running && !b.started) {
					b.started = true;
					b.Send("Start");
				}
			}
			foreach(Behaviour b in Behaviours()) if(b.running && b.started) b.Send("Update");
			foreach(Invoke invoke in invokes.ToList()) {
				while(invoke.next <= Time.time) {
					invoke.next += invoke.rate;
					if(invoke.target.running) invoke.target.Send(invoke.method);
				}
			}
			labels.Clear();
			// OnGUI is sent once per frame, while Unity can call it several times a frame, once
			// per GUI event.
			foreach(Behaviour b in Behaviours()) if(b.running) b.Send("OnGUI");
		}
		
		public static void Reset () {
			objects.Clear();
			invokes.Clear();
			labels.Clear();
			playing = false;
			Time.time = 0f;
			Time.deltaTime = 0f;
			Input.touches = new Touch[0];
			Input.acceleration = Vector3.zero;
			Screen.width = 1080;
			Screen.height = 1920;
			Application.targetFrameRate = -1;
			QualitySettings.vSyncCount = 1;
		}
	}
}
