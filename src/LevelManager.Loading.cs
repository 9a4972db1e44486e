public partial class LevelManager : System.Object
{
	public static int totalLevel = 109;
	/// <summary>
	/// Reads the levels data file shipped with the game into level1..level109 and hands the slots
	/// to levels in order, so that levels[n] is level n (level0 stays the unused slot).
	/// </summary>
	public LevelManager () 
	{
		System.Collections.Hashtable[] data = readLevels(((UnityEngine.TextAsset)UnityEngine.Resources.Load("levels")).text);
		levels = new UnityScript.Lang.Array();
		for (int n = 0; n <= totalLevel; n++) 
		{
			System.Reflection.FieldInfo slot = typeof(LevelManager).GetField("level" + n, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			slot.SetValue(this, data[n]);
			levels.Add(slot.GetValue(this));
		}
	}
	/// <summary>
	/// One block a level: "level N", "best B", "start I J", "camera" with 7 numbers, optionally
	/// "rotation R" and "bg X Y Z", a "body T I J | action | ..." line a body (an action is
	/// "type I J" with "c" when it can change; a split body's are its two cells), then "map I J"
	/// and rows of one digit a cell from row I, column J on.
	/// </summary>
	private static System.Collections.Hashtable[] readLevels (string text) 
	{
		System.Collections.Hashtable[] result = new System.Collections.Hashtable[totalLevel + 1];
		System.Collections.Hashtable level = null;
		UnityScript.Lang.Array map = null;
		int row = 0;
		int column = 0;
		foreach (string raw in text.Split('\n')) 
		{
			string line = raw.Trim();
			if (line.Length == 0 || line[0] == '#') 
				continue;
			string[] w = line.Split(' ');
			switch (w[0]) 
			{
			case "level":
				level = new System.Collections.Hashtable();
				level["bodyArray"] = new UnityScript.Lang.Array();
				result[int.Parse(w[1])] = level;
				break;
			case "best":
				level["bestStep"] = int.Parse(w[1]);
				break;
			case "start":
				level["boxStartPosition"] = new int[] {int.Parse(w[1]), int.Parse(w[2])};
				break;
			case "rotation":
				level["changeRotation"] = int.Parse(w[1]);
				break;
			case "camera":
				level["camera"] = System.Array.ConvertAll(w[1..], s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "bg":
				level["bgPosition"] = new UnityScript.Lang.Array(System.Array.ConvertAll(w[1..], s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture)));
				break;
			case "body":
				((UnityScript.Lang.Array)level["bodyArray"]).Add(readBody(line.Split('|')));
				break;
			case "map":
				map = new UnityScript.Lang.Array();
				for (int i = 0; i < GameControl.MAXI; i++) 
					map.Add(new UnityScript.Lang.Array(new int[GameControl.MAXJ]));
				level["map"] = map;
				row = int.Parse(w[1]);
				column = int.Parse(w[2]);
				break;
			default:
				UnityScript.Lang.Array cells = (UnityScript.Lang.Array)map[row++];
				for (int j = 0; j < line.Length; j++) 
					cells[column + j] = line[j] - '0';
				break;
			}
		}
		return result;
	}
	private static System.Collections.Hashtable readBody (string[] parts) 
	{
		string[] head = parts[0].Trim().Split(' ');
		int type = int.Parse(head[1]);
		UnityScript.Lang.Array actions = new UnityScript.Lang.Array();
		for (int a = 1; a < parts.Length; a++) 
		{
			string[] w = parts[a].Trim().Split(' ');
			if (type == 6) 
			{
				actions.Add(new int[] {int.Parse(w[0]), int.Parse(w[1])});
				continue;
			}
			System.Collections.Hashtable action = new System.Collections.Hashtable();
			action["actionType"] = int.Parse(w[0]);
			action["position"] = new int[] {int.Parse(w[1]), int.Parse(w[2])};
			action["canChange"] = w.Length > 3 && w[3] == "c";
			actions.Add(action);
		}
		System.Collections.Hashtable body = new System.Collections.Hashtable();
		body["type"] = type;
		body["position"] = new int[] {int.Parse(head[2]), int.Parse(head[3])};
		body["actions"] = actions;
		return body;
	}
	/// <summary>
	/// Every call builds a new instance, so state set on one result is not seen by the next call.
	/// </summary>
	public static LevelManager getInstance () 
	{
		return new LevelManager();
	}
	public virtual void nextLevel () 
	{
		nowLevel = nowLevel + 1;
	}
	public virtual Level getCurrentLevel () 
	{
		// Entries are coerced to Hashtable when they are not one already, before being wrapped in
		// a Level.
		object level = levels[nowLevel];
		if (!(level is System.Collections.Hashtable)) 
		{
			level = Boo.Lang.Runtime.RuntimeServices.Coerce(level, typeof(System.Collections.Hashtable));
		}
		return new Level((System.Collections.Hashtable)level);
	}
	public virtual void clear () 
	{
	}
}
