using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: does the engine player's part. Loads the first scene, runs frames, turns each typed
/// line into input for the frames that follow, and prints what the screen and speakers show.
/// </summary>
public static class Program
{
	// Simulated time run after each line, long enough for a move or a tap to finish.
	public const float SecondsPerLine = 3;

	public static void Start()
	{
		Scenes.Register();
		// The game's physics setting: a coffin on a breaking tile falls despite its upward push.
		Physics.gravity = new Vector3(0, -400, 0);
		Engine.LoadScene(Scenes.First);
	}

	public static void Main()
	{
		Start();
		Engine.Run(SecondsPerLine);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			Command(line);
			Engine.Run(SecondsPerLine);
		}
	}

	// up, down, left, right, a, s, tap NAME, swipe DIR, drag up|down, tilt X Y Z, wait SECONDS.
	public static void Command(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
		case "up": case "down": case "left": case "right": case "a": case "s":
			Input.Press(w[0]);
			break;
		case "tap":
			GameObject target = GameObject.Find(w[1]);
			UIButton button = target ? (UIButton)target.GetComponent(typeof(UIButton)) : null;
			if (button) button.Tap();
			else Console.WriteLine("no button " + w[1]);
			break;
		case "swipe":
			Vector2 from = new Vector2(480, 320);
			Vector2 step = w[1] == "up" ? new Vector2(0, 100) : w[1] == "down" ? new Vector2(0, -100) : w[1] == "left" ? new Vector2(-100, 0) : new Vector2(100, 0);
			Input.QueueTouches(new Touch { fingerId = 1, position = from, phase = TouchPhase.Began });
			Input.QueueTouches(new Touch { fingerId = 1, position = new Vector2(from.x + step.x, from.y + step.y), phase = TouchPhase.Moved });
			break;
		case "drag":
			GameObject list = GameObject.Find("List");
			if (list) ((UIScrollList)list.GetComponent(typeof(UIScrollList))).Drag(w[1] == "up" ? 3 : -3);
			break;
		case "tilt":
			Input.acceleration = new Vector3(Number(w[1]), Number(w[2]), Number(w[3]));
			break;
		case "wait":
			Engine.Run(Number(w[1]));
			break;
		default:
			Console.WriteLine("unknown command " + w[0]);
			break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
