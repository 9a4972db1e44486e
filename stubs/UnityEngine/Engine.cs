// Stand-in for the engine's player loop (UnityEngine): frames at a fixed step of simulated time,
// script callbacks, coroutines, scene loading, cloning, and the lines it prints for what the
// screen and speakers would show. Engine itself is the stand-in's own handle for the start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float FrameTime = 1f / 60f;
		public static Action<string> Output = Console.WriteLine;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Queue<KeyValuePair<string, AsyncOperation>> loads = new Queue<KeyValuePair<string, AsyncOperation>>();
		static int building;
		internal static int frame;

		public static void Print(string line) { Output(line); }

		// Shown / hidden lines are for what the scripts do, not for the start building a scene.
		internal static void Show(string line) { if (building == 0) Print(line); }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// Forgets every object, coroutine and pending load, and turns the clock back to zero.
		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			loads.Clear();
			frame = 0;
			Time.time = 0;
			Application.loadedLevelName = "";
			Input.Clear();
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject o in objects.Where(o => !o.transform.root.gameObject.kept).ToList()) Object.Destroy(o);
			objects.RemoveAll(o => o.destroyed);
			building++;
			try { scenes[name](); }
			finally { building--; }
			Application.loadedLevelName = name;
			Print("scene " + name);
		}

		internal static AsyncOperation QueueLoad(string name)
		{
			AsyncOperation op = new AsyncOperation();
			loads.Enqueue(new KeyValuePair<string, AsyncOperation>(name, op));
			return op;
		}

		// Takes a scene object out of the scene, with its children, as a template for Instantiate.
		public static GameObject MakePrefab(GameObject go)
		{
			go.isPrefab = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
			return go;
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds; t += FrameTime) Frame();
		}

		public static void Frame()
		{
			frame++;
			Time.time += FrameTime;
			Input.NextFrame();
			if (loads.Count > 0)
			{
				KeyValuePair<string, AsyncOperation> load = loads.Dequeue();
				LoadScene(load.Key);
				load.Value.isDone = true;
			}
			List<MonoBehaviour> scripts = Live<MonoBehaviour>();
			foreach (MonoBehaviour s in scripts.Where(s => !s.started))
			{
				s.started = true;
				Call(s, "Start");
			}
			foreach (MonoBehaviour s in scripts.Where(Alive)) Call(s, "Update");
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.lastFrame != frame && !c.finished && Ready(c)) Step(c);
			}
			coroutines.RemoveAll(c => c.finished);
			foreach (Rigidbody body in Live<Rigidbody>()) body.Step(FrameTime);
			foreach (MonoBehaviour s in Live<MonoBehaviour>()) Call(s, "OnGUI");
			objects.RemoveAll(o => o.destroyed);
		}

		static bool Alive(Component c) { return !c.destroyed && !c.gameObject.destroyed && c.gameObject.isActive; }

		static List<T> Live<T>() where T : Component
		{
			return objects.Where(o => !o.destroyed && o.isActive).SelectMany(o => o.components.OfType<T>()).Where(c => !(c is Behaviour b) || b.enabled).ToList();
		}

		static void Call(MonoBehaviour s, string method)
		{
			if (!Alive(s)) return;
			MethodInfo m = Method(s, method);
			if (m != null) Call(s, m);
		}

		// The script's method of that name that takes nothing, public or not.
		internal static MethodInfo Method(object script, string name)
		{
			return script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
		}

		internal static void Call(MonoBehaviour s, MethodInfo m)
		{
			object result = m.Invoke(s, null);
			if (result is IEnumerator routine) StartCoroutine(s, routine, null);
		}

		internal static void Awake(Component c)
		{
			if (c is MonoBehaviour s) Call(s, "Awake");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static bool Ready(Coroutine c)
		{
			if (c.owner.destroyed || c.owner.gameObject.destroyed) { c.finished = true; return false; }
			object w = c.waitingFor;
			if (w is WaitForSeconds) return Time.time >= c.resumeAt - 1e-4f;
			if (w is AsyncOperation op) return op.isDone;
			if (w is Coroutine inner) return inner.finished;
			return true;
		}

		static void Step(Coroutine c)
		{
			c.lastFrame = frame;
			if (!c.routine.MoveNext()) { c.finished = true; return; }
			c.waitingFor = c.routine.Current;
			if (c.waitingFor is WaitForSeconds wait) c.resumeAt = Time.time + wait.seconds;
		}

		// Clones a whole hierarchy with its components; references inside it point at the copies.
		internal static Object Clone(Object original)
		{
			GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.isActive = true;
			foreach (Component c in map.Values.OfType<Component>())
			{
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.GetValue(c) is Object target && map.TryGetValue(target, out Object mapped)) f.SetValue(c, mapped);
					}
				}
			}
			foreach (Component c in map.Values.OfType<Component>().ToList()) Awake(c);
			return original is Component ? map[original] : copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, true) { isActive = source.isActive };
			map[source] = copy;
			foreach (Component c in source.components)
			{
				Component d = c is Animation a ? a.Copy() : (Component)c.ShallowCopy();
				if (d is Renderer r) r.material = new Material(r.material);
				if (d is MonoBehaviour m) m.started = false;
				if (d is Transform t) { t.children = new List<Transform>(); t.parentTransform = parent; if (!(parent is null)) parent.children.Add(t); }
				copy.Attach(d);
				map[c] = d;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Unlike Unity, where this counts real elapsed time, here it is only the simulated clock,
		/// so it advances only as frames run.
		/// </summary>
		public static float realtimeSinceStartup { get { return time; } }
		/// <summary>
		/// Always the fixed FrameTime step here, whereas Unity gives the measured duration of the
		/// last frame.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameTime; } }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// The stub's frame loop never reads this; frames always step by FrameTime, while Unity
		/// paces its frames toward the target.
		/// </summary>
		public static int targetFrameRate = 30;
		public static string persistentDataPath { get { return System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(PlayerPrefs.FilePath)); } }

		/// <summary>
		/// Here the load waits in a queue and runs whole at the start of the next Frame, after
		/// which isDone is true; Unity loads in the background and can take several frames.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.QueueLoad(levelName); }

		// Nothing is rendered: the capture is a blank 1x1 image.
		public static void CaptureScreenshot(string filename)
		{
			byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");
			System.IO.File.WriteAllBytes(System.IO.Path.Combine(persistentDataPath, filename), png);
			Engine.Print("screenshot " + filename);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("log " + message); }
		public static void LogError(object message) { Engine.Print("error " + message); }
	}

	public static class GUI
	{
		static Dictionary<string, string> shown = new Dictionary<string, string>();

		// A label prints when its text changes.
		public static void Label(Rect position, string text)
		{
			// Unity draws a label on every OnGUI call; this stub prints one only when the text at
			// that x,y position differs from the last one printed there.
			string key = position.x + "," + position.y;
			if (shown.TryGetValue(key, out string old) && old == text) return;
			shown[key] = text;
			Engine.Print("label " + text);
		}
	}
}
