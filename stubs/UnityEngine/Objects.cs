// Stand-in for the engine's object model (UnityEngine): Object with its destroyed-is-false test,
// GameObject with children and components, Component, Behaviour, MonoBehaviour with coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public static bool operator ==(Object a, Object b) { return Dead(a) && Dead(b) || (!Dead(a) && ReferenceEquals(a, b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : Dead(this) && o == null; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original) { return Engine.Clone(original); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Engine.Clone(original);
			Transform t = copy is GameObject g ? g.transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Destruction takes effect at once here: the flags are set before returning, so the object
		/// tests false on the very next line and a component leaves its object's list straight
		/// away, unlike Unity, which delays destruction until after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (Dead(obj)) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
			}
			else if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : (GameObject)target;
			// Called on a child, this marks the child's root as kept, unlike Unity, which applies
			// DontDestroyOnLoad only to root objects and warns for any other.
			go.transform.root.gameObject.kept = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool isActive = true;
		internal bool kept;
		internal bool isPrefab;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.objects.Add(this);
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			if (inScene) Engine.objects.Add(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		// Each object keeps its own flag, as the engine's scripts of this age expect.
		public bool active
		{
			get { return isActive; }
			set
			{
				if (isActive != value && !isPrefab) Engine.Show(name + (value ? " shown" : " hidden"));
				isActive = value;
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children) child.gameObject.SetTree(state);
		}

		void SetTree(bool state)
		{
			isActive = state;
			foreach (Transform child in transform.children) child.gameObject.SetTree(state);
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }

		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			Collect(type, found);
			return found.ToArray();
		}

		void Collect(Type type, List<Component> found)
		{
			if (!isActive) return;
			found.AddRange(components.Where(c => type.IsInstanceOfType(c)));
			foreach (Transform child in transform.children) child.gameObject.Collect(type, found);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (!isPrefab && isActive) Engine.Awake(c);
			return c;
		}

		public Component AddComponent(string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null);
			return AddComponent(type);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// A name that no component has passes silently here, unlike Unity, whose default
		/// SendMessage option requires a receiver and logs an error when none is found.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = Engine.Method(c, methodName);
				if (m != null) Engine.Call(c as MonoBehaviour, m);
			}
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => !o.destroyed && o.isActive && o.name == name);
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }
		public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }
		public Camera camera { get { return gameObject.camera; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return gameObject.animation; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
	}

	public class Behaviour : Component
	{
		internal bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.StartCoroutine(this, (IEnumerator)Engine.Method(this, methodName).Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this && c.methodName == methodName)) c.finished = true;
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool finished;
		internal int lastFrame;
		internal object waitingFor;
		internal float resumeAt;
	}
}
