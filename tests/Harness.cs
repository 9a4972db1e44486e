using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, on PlayerPrefs of the test's own, and drives it with the
/// start's typed commands; what the game printed is kept in Lines.
/// </summary>
public static class Harness
{
	public static List<string> Lines = new List<string>();

	// A new start: fresh engine, GameVO read again from the saved settings. keepPrefs false
	// begins with nothing saved.
	public static void Start(bool keepPrefs = false, params (string key, int value)[] saved)
	{
		Engine.Reset();
		string file = Path.Combine(Path.GetTempPath(), "coffin-tests-prefs.txt");
		if (!keepPrefs) File.Delete(file);
		PlayerPrefs.FilePath = file;
		foreach ((string key, int value) in saved) PlayerPrefs.SetInt(key, value);
		// GameVO reads the saved flags once a process; a start here reads them again.
		GameVO.isEnabledSound = PlayerPrefs.GetInt("isEnabledSound", 1) == 1;
		GameVO.isbigLevel2AnimationShown = PlayerPrefs.GetInt("isbigLevel2AnimationShown") == 1;
		GameVO.isbigLevel3AnimationShown = PlayerPrefs.GetInt("isbigLevel3AnimationShown") == 1;
		GameVO.isRated = GameVO.is225Rated = GameVO.isShared = GameVO.isBuyLevel3 = false;
		GameVO.isOpenAch = GameVO.isShowBuyAlertInThisGame = false;
		GameVO.currentBigLevel = 1;
		if (PlayerPrefs.GetInt("currentLevel") == 0) PlayerPrefs.SetInt("currentLevel", 1);
		Lines.Clear();
		Engine.Output = Lines.Add;
		Program.Start();
		Engine.Run(Program.SecondsPerLine);
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands)
		{
			Program.Command(c);
			Engine.Run(Program.SecondsPerLine);
		}
	}

	// Opens the game scene on a level, as the level map's button does, and waits for the coffin.
	public static void OpenLevel(int level)
	{
		GameVO.currentBigLevel = level <= 33 ? 1 : level <= 59 ? 2 : 3;
		LevelManager.nowLevel = level;
		SceneManager.instance.StartCoroutine(SceneManager.instance.loadLevel("zGameScene"));
		Engine.Run(0.1f);
		Settle();
	}

	// Presses one key a move and waits each time until the coffin can move again; after the
	// last one the frames run on for a win or a fall to finish.
	public static void Keys(string route)
	{
		for (int n = 0; n < route.Length; n++)
		{
			char k = route[n];
			Input.Press(k == 'U' ? "up" : k == 'D' ? "down" : k == 'L' ? "left" : k == 'R' ? "right" : k.ToString().ToLowerInvariant());
			if (n == route.Length - 1) Engine.Run(3);
			else Settle();
		}
	}

	// Two frames first: a swipe's touch begins in one and moves in the next.
	public static void Settle()
	{
		Engine.Frame();
		Engine.Frame();
		for (int i = 0; i < 600 && (GameControl.instance == null || GameControl.instance.isPaused); i++) Engine.Frame();
	}

	// Each level's winning route, from the test data.
	public static string[] Routes()
	{
		return File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "data", "routes.txt"));
	}

	// A named key sequence on a level, with its expected numbers, from the test data.
	public static (int level, string keys, int[] numbers) Scenario(string name)
	{
		string[] w = File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "data", "scenarios.txt")).Select(l => l.Split(' ')).First(x => x[0] == name);
		return (int.Parse(w[1]), w[2], w.Skip(3).Where(x => int.TryParse(x, out _)).Select(int.Parse).ToArray());
	}

	// Opens the scenario's level and plays its keys but the last few.
	public static (int level, string keys, int[] numbers) Play(string name, int leaveOut = 0)
	{
		var s = Scenario(name);
		OpenLevel(s.level);
		Lines.Clear();
		Keys(s.keys.Substring(0, s.keys.Length - leaveOut));
		return s;
	}

	public static string Route(int level) { return Routes().Select(l => l.Split(' ')).First(w => w[0] == level.ToString())[1]; }

	// Runs the start as its own process in the folder, with the lines as its input.
	public static string RunPlayer(string folder, string input)
	{
		ProcessStartInfo info = new ProcessStartInfo(Path.Combine(System.AppContext.BaseDirectory, "Player")) { WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true };
		using Process p = Process.Start(info);
		p.StandardInput.Write(input);
		p.StandardInput.Close();
		string output = p.StandardOutput.ReadToEnd();
		p.WaitForExit();
		return output;
	}

	public static UIButton ButtonOf(string name) { return (UIButton)GameObject.Find(name).GetComponent(typeof(UIButton)); }

	// Where a coffin standing on cell (i, j) is drawn.
	public static void AssertStandsOn(int i, int j)
	{
		Vector3 p = GameObject.Find("coffin").transform.position;
		Assert.Equal((-3 * j + 7.5f, 3 * i - 16.5f), ((float)System.Math.Round(p.x, 2), (float)System.Math.Round(p.z, 2)));
	}

	public static string Last(string prefix) { return Lines.LastOrDefault(l => l.StartsWith(prefix)); }
}
