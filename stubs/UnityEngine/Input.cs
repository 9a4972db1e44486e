// Stand-in for the engine's device input, screen and saved settings (UnityEngine): keys, touches
// and acceleration that the start sets for coming frames; the screen size; PlayerPrefs in a file.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { A, S }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Queue<string[]> keyFrames = new Queue<string[]>();
		static Queue<Touch[]> touchFrames = new Queue<Touch[]>();
		static string[] keys = new string[0];

		public static Vector3 acceleration { get; set; }
		public static Touch[] touches { get; private set; } = new Touch[0];

		// Each call is one frame's input, taken by the frames to come in order.
		public static void Press(params string[] names) { keyFrames.Enqueue(names); }
		public static void QueueTouches(params Touch[] frameTouches) { touchFrames.Enqueue(frameTouches); }

		public static bool GetKeyDown(string name) { return keys.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString().ToLowerInvariant()); }

		internal static void NextFrame()
		{
			keys = keyFrames.Count > 0 ? keyFrames.Dequeue() : new string[0];
			touches = touchFrames.Count > 0 ? touchFrames.Dequeue() : new Touch[0];
		}

		internal static void Clear()
		{
			keyFrames.Clear();
			touchFrames.Clear();
			acceleration = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 960;
		public static int height { get; private set; } = 640;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class PlayerPrefs
	{
		static string path = "playerprefs.txt";
		static Dictionary<string, int> values;

		// The file that keeps the values between runs; pointing it elsewhere reads that file.
		public static string FilePath
		{
			get { return path; }
			set { path = value; values = null; }
		}

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path))
						{
							string[] kv = line.Split('=');
							if (kv.Length == 2) values[kv[0]] = int.Parse(kv[1]);
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllLines(path, values.Select(kv => kv.Key + "=" + kv.Value));
		}
	}
}
