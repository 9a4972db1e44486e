/// <summary>
/// Builds the level-select screen for the big level held in GameVO.currentBigLevel. Start picks
/// that big level's container prefab and sky texture, scrolls the list toward the saved level, and
/// decorates every level button by comparing its local number with saved progress. Levels before
/// the saved one get a star background with three stars lit from their saved count, the saved level
/// gets the coffin, and later ones get a plain knock tile that invokes nothing. Progress is saved
/// as a global number, so the static converters shift it by the totals of earlier big levels.
/// Update tilts the container with the filtered accelerometer and shows an ad once the list is
/// scrolled past per-big-level bounds.
/// </summary>
[System.Serializable]
public class LevelSceneInit : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject container1;
	public UnityEngine.GameObject container2;
	public UnityEngine.GameObject container3;
	public UnityEngine.Texture2D sky1;
	public UnityEngine.Texture2D sky2;
	public UnityEngine.Texture2D sky3;
	public UnityEngine.GameObject sky;
	public UIScrollList list;
	public UnityEngine.GameObject knock;
	public UnityEngine.GameObject star1;
	public UnityEngine.GameObject star2;
	public UnityEngine.GameObject star3;
	public UnityEngine.GameObject coffin;
	public UnityEngine.Material t_knock;
	public UnityEngine.Material t_starLight;
	public UnityEngine.Material t_starDark;
	public UnityEngine.Material t_starBg;
	private UnityEngine.GameObject[] levels;
	private UnityEngine.GameObject container;
	private int currentBigLevel;
	/// <summary>
	/// Low-pass filtered accelerometer y, kept between frames and clamped to -1..1.
	/// </summary>
	private double aY;
	public virtual void Start () 
	{
		currentBigLevel = GameVO.currentBigLevel;
		// The saved "currentLevel" counts across all big levels; it is turned into a number within
		// this big level, e.g. in big level 2 a saved value of level1TotalNum + 12 becomes 12 and
		// scrolls the list to 0.447.
		int currentLevel = switchGlobalLevelToLocalLevel(UnityEngine.PlayerPrefs.GetInt("currentLevel"));
		if (currentBigLevel == 1) 
		{
			container = list.CreateItem(container1).gameObject;
			sky.renderer.material.mainTexture = sky1;
			// The scroll offset is chosen by which band the current level falls in; levels below
			// the first band make no ScrollListTo call.
			if (currentLevel >= 11 && currentLevel < 21) 
			{
				list.ScrollListTo(0.34f);
			}
			else
			{
				if (currentLevel >= 21 && currentLevel <= GameVO.level1TotalNum) 
				{
					list.ScrollListTo(0.64f);
				}
			}
		}
		else
		{
			if (currentBigLevel == 2) 
			{
				container = list.CreateItem(container2).gameObject;
				sky.renderer.material.mainTexture = sky2;
				if (currentLevel >= 11 && currentLevel < 19) 
				{
					list.ScrollListTo(0.447f);
				}
				else
				{
					if (currentLevel >= 19 && currentLevel <= GameVO.level2TotalNum) 
					{
						list.ScrollListTo(0.773f);
					}
				}
			}
			else
			{
				if (currentBigLevel == 3) 
				{
					container = list.CreateItem(container3).gameObject;
					sky.renderer.material.mainTexture = sky3;
					if (currentLevel >= 12 && currentLevel < 22) 
					{
						list.ScrollListTo(0.241f);
					}
					else
					{
						if (currentLevel >= 22 && currentLevel < 32) 
						{
							list.ScrollListTo(0.443f);
						}
						else
						{
							if (currentLevel >= 32 && currentLevel < 42) 
							{
								list.ScrollListTo(0.644f);
							}
							else
							{
								if (currentLevel >= 42 && currentLevel <= GameVO.level3TotalNum) 
								{
									list.ScrollListTo(0.846f);
								}
							}
						}
					}
				}
			}
		}
		// CreateItem places the new container inside the list, and its local position is reset to
		// the origin.
		container.transform.localPosition = new UnityEngine.Vector3(0, 0, 0);
		// A positive moverPositionY scrolls the list to its far end; resetting it to -1 makes this
		// happen only once.
		if (PlayMovieSceneInit.moverPositionY > 0) 
		{
			list.ScrollListTo(1.000988f);
			PlayMovieSceneInit.moverPositionY = -1;
		}
		int totalLevel = getCurrentTotalLevel();
		// One slot per level of this big level, filled from button names below and then read by
		// local level number.
		levels = new UnityEngine.GameObject[totalLevel];
		UnityEngine.Component[] buttons = list.GetComponentsInChildren(typeof(UIButton));
		for (int i = 0; i < buttons.Length; i++) 
		{
			UnityEngine.Component b = buttons[i];
			if (b.gameObject.name == "replayBtn") 
			{
				// Converting back gives the saved global level, so the replay button stays only
				// when progress has passed the last level of this big level, since each test
				// compares against the running total up to that big level.
				if (currentBigLevel == 1 && switchLocalLevelToGlobalLevel(currentLevel) <= GameVO.level1TotalNum) 
				{
					b.gameObject.active = false;
				}
				if (currentBigLevel == 2 && switchLocalLevelToGlobalLevel(currentLevel) <= GameVO.level1TotalNum + GameVO.level2TotalNum) 
				{
					b.gameObject.active = false;
				}
				if (currentBigLevel == 3 && switchLocalLevelToGlobalLevel(currentLevel) <= GameVO.level1TotalNum + GameVO.level2TotalNum + GameVO.level3TotalNum) 
				{
					b.gameObject.active = false;
				}
			}
			else
			{
				// getLevel drops the first character of the name and parses the rest, so a button
				// named like "x7" fills slot 6.
				levels[getLevel(b.gameObject.name) - 1] = b.gameObject;
			}
		}
		for (int i = 0; i < levels.Length; i++) 
		{
			UnityEngine.GameObject l = levels[i];
			UIButton button = Utils.getButtonScript(l);
			UnityEngine.GameObject element = null;
			UnityEngine.Renderer renderer = null;
			// i + 1 is the local level number; levels below the saved one count as finished and
			// stay playable.
			if (i + 1 < currentLevel) 
			{
				button.methodToInvoke = "PlayLevel" + (i + 1);
				element = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(knock));
				element.transform.parent = l.transform;
				element.transform.localPosition = new UnityEngine.Vector3(0, 0, 0);
				element.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
				renderer = ((UnityEngine.Renderer)element.GetComponentInChildren(typeof(UnityEngine.Renderer)));
				renderer.material = t_starBg;
				// Stars are saved under the global level number; a level with no saved value reads
				// as 0, so all three stars show dark.
				int star = UnityEngine.PlayerPrefs.GetInt("level" + switchLocalLevelToGlobalLevel(i + 1));
				for (int j = 1; j <= 3; j++) 
				{
					if (j == 1) 
					{
						element = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(star1));
					}
					else
					{
						if (j == 2) 
						{
							element = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(star2));
						}
						else
						{
							if (j == 3) 
							{
								element = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(star3));
							}
						}
					}
					element.transform.parent = l.transform;
					element.transform.localPosition = new UnityEngine.Vector3(0, 0, 0);
					element.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
					renderer = ((UnityEngine.Renderer)element.GetComponentInChildren(typeof(UnityEngine.Renderer)));
					// Star j lights when j is at most the saved count, e.g. a count of 2 lights
					// stars 1 and 2 and darkens star 3.
					if (j <= star) 
					{
						renderer.material = t_starLight;
					}
					else
					{
						renderer.material = t_starDark;
					}
				}
			}
			else
			{
				if (currentLevel == i + 1) 
				{
					// Only the saved level itself gets the coffin marker and a play method.
					button.methodToInvoke = "PlayLevel" + (i + 1);
					element = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(coffin));
					element.transform.parent = l.transform;
					element.transform.localPosition = new UnityEngine.Vector3(0, 0, 0);
					element.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
				}
				else
				{
					// Levels after the saved one get an empty methodToInvoke and the t_knock
					// material.
					button.methodToInvoke = "";
					element = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(knock));
					element.transform.parent = l.transform;
					element.transform.localPosition = new UnityEngine.Vector3(0, 0, 0);
					element.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
					renderer = ((UnityEngine.Renderer)element.GetComponentInChildren(typeof(UnityEngine.Renderer)));
					renderer.material = t_knock;
				}
			}
		}
	}
	public virtual void Update () 
	{
		float lowPassKernelWidthInSeconds = 0.1f;
		// Each frame takes 10% of the new reading and 90% of the previous value, smoothing out
		// jitter.
		aY = UnityEngine.Input.acceleration.y * lowPassKernelWidthInSeconds + aY * (1f - lowPassKernelWidthInSeconds);
		if (aY > 1) 
		{
			aY = 1;
		}
		if (aY < -1) 
		{
			aY = -1;
		}
		// Scrolling the container past these bounds shows an ad at most once while isOpenAch stays
		// true; SceneManager clears the flag after a later load.
		switch (currentBigLevel)
		{
		case 1:
			if (container.transform.position.y < -3.4f || container.transform.position.y > 0.1f) 
			{
				if (!GameVO.isOpenAch) 
				{
					GameVO.isOpenAch = true;
					GameVO.showAdvertisement();
				}
			}
			break;
		case 2:
			if (container.transform.position.y < -3.68f || container.transform.position.y > 1f) 
			{
				if (!GameVO.isOpenAch) 
				{
					GameVO.isOpenAch = true;
					GameVO.showAdvertisement();
				}
			}
			break;
		case 3:
			if (container.transform.position.y < -7.76f || container.transform.position.y > 1f) 
			{
				if (!GameVO.isOpenAch) 
				{
					GameVO.isOpenAch = true;
					GameVO.showAdvertisement();
				}
			}
			break;
		}
		// A full tilt of ±1 turns the container ±10 degrees about its y axis.
		double angle = aY * 10;
		UnityEngine.Quaternion rotation = container.transform.rotation;
		UnityEngine.Vector3 eulerAngles = rotation.eulerAngles;
		eulerAngles.y = (float)angle;
		rotation.eulerAngles = eulerAngles;
		container.transform.rotation = rotation;
	}
	public virtual int getLevel (string s) 
	{
		s = s.Substring(1);
		return UnityScript.Lang.UnityBuiltins.parseInt(s);
	}
	public virtual void backToMenuClick () 
	{
		// Setting isOpenAch makes SceneManager.loadLevel show an ad after zBigLevelScene loads.
		GameVO.isOpenAch = true;
		SoundManager.instance.playButton();
		SceneManager.instance.StartCoroutine_Auto(SceneManager.instance.loadLevel("zBigLevelScene"));
	}
	/// <summary>
	/// Reads the static GameVO.currentBigLevel rather than the instance field; an unknown big level
	/// gives -1.
	/// </summary>
	public static int switchLocalLevelToGlobalLevel (int level) 
	{
		switch (GameVO.currentBigLevel)
		{
		case 1:
			return level;
		case 2:
			return level + GameVO.level1TotalNum;
		case 3:
			return level + GameVO.level1TotalNum + GameVO.level2TotalNum;
		default:
			return -1;
		}
	}
	public static int switchGlobalLevelToLocalLevel (int level) 
	{
		switch (GameVO.currentBigLevel)
		{
		case 1:
			return level;
		case 2:
			return level - GameVO.level1TotalNum;
		case 3:
			return level - GameVO.level1TotalNum - GameVO.level2TotalNum;
		default:
			return -1;
		}
	}
	/// <summary>
	/// Returns -1 for a big level other than 1 to 3.
	/// </summary>
	public virtual int getCurrentTotalLevel () 
	{
		switch (currentBigLevel)
		{
		case 1:
			return GameVO.level1TotalNum;
		case 2:
			return GameVO.level2TotalNum;
		case 3:
			return GameVO.level3TotalNum;
		default:
			return -1;
		}
	}
	public virtual void Main () 
	{
	}
}
