// Stand-in for the engine's built-in components and assets (UnityEngine): renderer and material,
// textures, camera, animation, audio source, rigidbody, collider, physics queries, text assets.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { name = source.name; mainTexture = source.mainTexture; color = source.color; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Collider : Component { }

	public class Camera : Behaviour
	{
		public float depth;

		// The scene's camera named "Main Camera", else the first one.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject o in Engine.objects)
				{
					Camera c = o.destroyed || !o.isActive ? null : o.GetComponent<Camera>();
					if (c is null) continue;
					if (o.name == "Main Camera") return c;
					if (first is null) first = c;
				}
				return first;
			}
		}

		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, Vector3.forward); }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		// Nothing is rendered, so no geometry is there to hit.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			return false;
		}
	}

	// A body of unit mass under the scene's gravity; forces and torques act for one frame.
	public class Rigidbody : Component
	{
		Vector3 velocity;
		Vector3 angularVelocity;
		Vector3 force;
		Vector3 torque;

		public void AddForce(Vector3 f) { force = force + f; }
		public void AddTorque(Vector3 t) { torque = torque + t; }

		internal void Step(float dt)
		{
			velocity = velocity + (Physics.gravity + force) * dt;
			angularVelocity = angularVelocity + torque * dt;
			force = Vector3.zero;
			torque = Vector3.zero;
			transform.position = transform.position + velocity * dt;
			float turn = angularVelocity.magnitude * dt * 180 / Mathf.PI;
			if (turn > 0) transform.rotation = Quaternion.AngleAxis(turn, angularVelocity) * transform.rotation;
		}
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public string name;
		public float length;
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { name = newName, length = clip.length };
			if (this.clip is null) this.clip = clip;
		}

		public AnimationState this[string name] { get { return states[name]; } }
		public bool Play() { return Play(clip.name); }

		// Nothing is drawn, so a clip only has to be asked for.
		public bool Play(string animation) { return true; }

		internal Animation Copy()
		{
			Animation a = (Animation)ShallowCopy();
			a.states = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> s in states) a.states[s.Key] = new AnimationState { name = s.Value.name, length = s.Value.length, speed = s.Value.speed };
			return a;
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;

		public void Play() { Engine.Print("sound " + name); }
		public void Play(ulong delay) { Play(); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		// Text assets ship in a Resources folder beside the program.
		public static Object Load(string path)
		{
			string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}
}
