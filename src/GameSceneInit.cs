/// <summary>
/// Runs the in-game UI of a level: it places buttons for the screen resolution, tracks which
/// numbered face of a six-sided coffin points in each direction as it rolls, and plays the win
/// sequence. On a win, showWinPanel turns the step count into one to three stars and saves unlock
/// and star records to PlayerPrefs. It then lifts the coffin out behind a white fade and starts
/// showWinAnimation, which counts the steps over to the win panel and reveals the stars. The button
/// handlers stop that animation if it is still running, then restart, advance, pause or open the
/// sharing choices. The sharing choices use the level, step and star values that showWinPanel
/// cached.
/// </summary>
[System.Serializable]
public class GameSceneInit : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Set in Start to the component that started most recently, and null before then.
	/// </summary>
	[System.NonSerialized]
	public static GameSceneInit instance;

	public UnityEngine.GameObject blackPanel;

	public UnityEngine.GameObject pauseBtn;

	public UnityEngine.GameObject starPaticle;

	public UnityEngine.GameObject pausePanel;

	public UnityEngine.GameObject replayBtn;

	public UnityEngine.GameObject resumeBtn;

	public UnityEngine.GameObject returnLevelBtn;

	public UnityEngine.GameObject topPanel;

	public UnityEngine.GameObject levelTxt;

	public UnityEngine.GameObject stepTxt;

	public UnityEngine.GameObject winPanel;

	public UnityEngine.GameObject winNextLevelBtn;

	public UnityEngine.GameObject winReplayBtn;

	public UnityEngine.GameObject winReturnLevelBtn;

	public UnityEngine.GameObject star1;

	public UnityEngine.GameObject star2;

	public UnityEngine.GameObject star3;

	public UnityEngine.GameObject winStepTxt;

	public UnityEngine.GameObject highScore;

	public UnityEngine.GameObject fadePanel;

	public UnityEngine.GameObject txBtn;

	public UnityEngine.GameObject xlBtn;

	public UnityEngine.GameObject selectPanelXY;

	public UnityEngine.GameObject selectPanelZS;

	public UnityEngine.GameObject xyBtn;

	public UnityEngine.GameObject zsBtn;

	public string coffinState;

	/// <summary>
	/// The six face fields hold face numbers 1 to 6, set by one of the init methods. Rolls only
	/// cycle four of the values, so the six stay a permutation of 1 to 6.
	/// </summary>
	private int top;

	private int right;

	private int bottom;

	private int left;

	private int front;

	private int back;

	/// <summary>
	/// The steps used in the won level. showWinAnimation counts it down to zero while winStep
	/// counts up, so their sum always stays equal to the original count.
	/// </summary>
	private int nowStep;

	private int winStep;

	/// <summary>
	/// The star count for the current win, from 1 to 3, computed in showWinPanel.
	/// </summary>
	private int hasStar;

	/// <summary>
	/// True while showWinAnimation runs. Handlers check it to decide whether to stop the coroutine
	/// by name.
	/// </summary>
	private bool isAnimation;

	private bool isNewScore;

	/// <summary>
	/// Ensures only one screenshot per win. showWinPanel clears it and storeScreenShot sets it.
	/// </summary>
	private bool isStoreScreenShot;

	/// <summary>
	/// Which share panel was last opened: 1 for the zs panel and 2 for the xy panel. It stays 0
	/// until one is chosen, and then txBtnClick and xlBtnClick do nothing.
	/// </summary>
	private int nowSelectedType;

	/// <summary>
	/// This and the next three fields are snapshots taken in showWinPanel and passed unchanged to
	/// the share calls.
	/// </summary>
	private int nowWBBigLevel;

	private int nowWBLittleLevel;

	private int nowWBStep;

	private int nowWBStar;

	public GameSceneInit()
	{
	}

	public virtual void Start()
	{
		// Publishes the instance before anything else in Start.
		GameSceneInit.instance = this;
		GameControl.instance.Play();
		string resolution = GameVO.resolution;
		// Only these four strings reposition the two buttons, and "others" gets the same values as
		// 854:480. Any other string leaves the positions set in the scene.
		if (resolution == "960:640")
		{
			pauseBtn.transform.localPosition = new UnityEngine.Vector3(448.665f, -287.0175f, -0.001335144f);
			winReturnLevelBtn.transform.localPosition = new UnityEngine.Vector3(426.8f, -305.8f, -54.08f);
		}
		else if (resolution == "800:480")
		{
			pauseBtn.transform.localPosition = new UnityEngine.Vector3(501.26f, -287.0175f, -0.001335144f);
			winReturnLevelBtn.transform.localPosition = new UnityEngine.Vector3(466.7f, -298.3f, -78.7f);
		}
		else if (resolution == "854:480")
		{
			pauseBtn.transform.localPosition = new UnityEngine.Vector3(536.2f, -287.0175f, -0.001335144f);
			winReturnLevelBtn.transform.localPosition = new UnityEngine.Vector3(497.9f, -300.5f, -78.7f);
		}
		else if (resolution == "others")
		{
			pauseBtn.transform.localPosition = new UnityEngine.Vector3(536.2f, -287.0175f, -0.001335144f);
			winReturnLevelBtn.transform.localPosition = new UnityEngine.Vector3(497.9f, -300.5f, -78.7f);
		}
	}

	/// <summary>
	/// Rolls the coffin one step and returns the new top face. "up" and "down" cycle top, front,
	/// bottom and back, leaving left and right as they were. "left" and "right" cycle top, right,
	/// bottom and left, leaving front and back. For example, from initCoffinRotation (top 1, front
	/// 2, bottom 3, back 4), "up" gives top 2, front 3, bottom 4, back 1, and the method returns 2.
	/// Any other string changes nothing and returns the current top.
	/// </summary>
	public virtual int updateCoffinRotation(string forward)
	{
		// The copies let every assignment below read the faces as they were before the roll.
		// Assigning in place would overwrite a face before it is moved.
		int topTemp = top;
		int frontTemp = front;
		int bottomTemp = bottom;
		int backTemp = back;
		int leftTemp = left;
		int rightTemp = right;
		if (forward == "up")
		{
			top = frontTemp;
			front = bottomTemp;
			bottom = backTemp;
			back = topTemp;
		}
		else if (forward == "down")
		{
			top = backTemp;
			front = topTemp;
			bottom = frontTemp;
			back = bottomTemp;
		}
		else if (forward == "left")
		{
			top = rightTemp;
			right = bottomTemp;
			bottom = leftTemp;
			left = topTemp;
		}
		else if (forward == "right")
		{
			top = leftTemp;
			right = topTemp;
			bottom = rightTemp;
			left = bottomTemp;
		}
		return top;
	}

	public virtual int getFront()
	{
		return front;
	}

	/// <summary>
	/// Standing layout. Until one of the three init methods runs, every face is 0.
	/// </summary>
	public virtual void initCoffinRotation()
	{
		top = 1;
		front = 2;
		bottom = 3;
		back = 4;
		left = 5;
		right = 6;
	}

	/// <summary>
	/// Lying layout with 6 on top and 5 below, the same as initCoffinLay_HOR. The two differ only
	/// in the front, back, left and right faces.
	/// </summary>
	public virtual void initCoffinLay_VER()
	{
		top = 6;
		front = 3;
		bottom = 5;
		back = 1;
		left = 2;
		right = 4;
	}

	public virtual void initCoffinLay_HOR()
	{
		top = 6;
		front = 2;
		bottom = 5;
		back = 4;
		left = 1;
		right = 3;
	}

	/// <summary>
	/// Win coroutine. It scores and saves the result, raises and spins the coffin while fading to
	/// white, swaps in the win panel, and fades back out.
	/// </summary>
	public virtual System.Collections.IEnumerator showWinPanel(UnityEngine.GameObject coffin, Level nowLevel, int nowStep)
	{
		this.isStoreScreenShot = false;
		// Stores the larger of the saved value and the next level's index, so replaying an earlier
		// level never lowers progress.
		UnityEngine.PlayerPrefs.SetInt("currentLevel", UnityEngine.Mathf.Max(UnityEngine.PlayerPrefs.GetInt("currentLevel"), LevelManager.nowLevel + 1));
		this.nowStep = nowStep;
		// Two stars need at most min(best×1.5, best+20) steps, and three stars need at most
		// min(best×1.1, best+5). For bestStep 20 the limits are 30 and 22: 22 steps gives 3 stars,
		// 25 gives 2 and 31 gives 1. For bestStep 100 they are 120 and 105.
		hasStar = 1;
		if (!(nowStep > UnityEngine.Mathf.Min(nowLevel.bestStep * 1.5f, nowLevel.bestStep + 20)))
		{
			hasStar = 2;
		}
		if (!(nowStep > UnityEngine.Mathf.Min(nowLevel.bestStep * 1.1f, nowLevel.bestStep + 5)))
		{
			hasStar = 3;
		}
		nowWBStep = nowStep;
		nowWBStar = hasStar;
		nowWBLittleLevel = LevelSceneInit.switchGlobalLevelToLocalLevel(LevelManager.nowLevel);
		nowWBBigLevel = GameVO.currentBigLevel;
		// GetInt returns 0 for a missing key, so the first clear of a level always counts as a new
		// score.
		int recordStar = UnityEngine.PlayerPrefs.GetInt(("level" + LevelManager.nowLevel));
		if (recordStar < hasStar)
		{
			UnityEngine.PlayerPrefs.SetInt(("level" + LevelManager.nowLevel), hasStar);
			isNewScore = true;
		}
		else
		{
			isNewScore = false;
		}
		float speed = 0.01f;
		// isPaused makes rePlayBtnClick ignore presses during the win sequence.
		GameControl.instance.isPaused = true;
		SoundManager.instance.playSound(SoundManager.UPCOFFIN);
		// Starts the fade panel as fully transparent white.
		fadePanel.active = true;
		fadePanel.renderer.material.color = UnityEngine.Color.white;
		UnityEngine.Color fadeColor = fadePanel.renderer.material.color;
		fadeColor.a = 0f;
		fadePanel.renderer.material.color = fadeColor;
		// Each frame the coffin rises by a speed that grows by 0.01 and turns 3 degrees on x. Once
		// it is above y 10, alpha rises by 0.03 per frame until it reaches 1. The loop ends when
		// the coffin passes y 50.
		while (true)
		{
			UnityEngine.Vector3 coffinPosition = coffin.transform.position;
			coffinPosition.y = coffin.transform.position.y + speed;
			coffin.transform.position = coffinPosition;
			speed += 0.01f;
			if (!(coffin.transform.position.y <= 10))
			{
				if (!(fadePanel.renderer.material.color.a >= 1))
				{
					UnityEngine.Color fadeInColor = fadePanel.renderer.material.color;
					fadeInColor.a = fadePanel.renderer.material.color.a + 0.03f;
					fadePanel.renderer.material.color = fadeInColor;
				}
			}
			coffin.transform.Rotate(new UnityEngine.Vector3(3f, 0f, 0f));
			if (!(coffin.transform.position.y <= 50))
			{
				break;
			}
			yield return null;
		}
		SoundManager.instance.StartCoroutine_Auto(SoundManager.instance.litteBg());
		// enShowPausePanel hides blackPanel along with the pause panel, so blackPanel is switched
		// back on right after it.
		enShowPausePanel();
		winPanel.SetActiveRecursively(true);
		blackPanel.SetActiveRecursively(true);
		// Stars, the high-score badge and the share controls start hidden. The two toggles are
		// reset and disabled until showWinAnimation finishes.
		star1.SetActiveRecursively(false);
		star2.SetActiveRecursively(false);
		star3.SetActiveRecursively(false);
		highScore.SetActiveRecursively(false);
		txBtn.SetActiveRecursively(false);
		xlBtn.SetActiveRecursively(false);
		selectPanelXY.SetActiveRecursively(false);
		selectPanelZS.SetActiveRecursively(false);
		xyBtn.SetActiveRecursively(true);
		zsBtn.SetActiveRecursively(true);
		((UIStateToggleBtn)zsBtn.GetComponent("UIStateToggleBtn")).SetToggleState("unselected");
		((UIStateToggleBtn)xyBtn.GetComponent("UIStateToggleBtn")).SetToggleState("unselected");
		((UIStateToggleBtn)xyBtn.GetComponent("UIStateToggleBtn")).controlIsEnabled = false;
		((UIStateToggleBtn)zsBtn.GetComponent("UIStateToggleBtn")).controlIsEnabled = false;
		// Started by name because StopCoroutine("showWinAnimation") in the handlers can only stop
		// a coroutine started this way.
		StartCoroutine("showWinAnimation");
		// Fades out from full white with a step that grows by 0.005 per frame (0.015, 0.02, …).
		// The summed steps pass 1 on the 18th frame.
		fadeColor = fadePanel.renderer.material.color;
		fadeColor.a = 1f;
		fadePanel.renderer.material.color = fadeColor;
		speed = 0.01f;
		while (true)
		{
			if (!(fadePanel.renderer.material.color.a > 0))
			{
				break;
			}
			speed += 0.005f;
			UnityEngine.Color fadeOutColor = fadePanel.renderer.material.color;
			fadeOutColor.a = fadePanel.renderer.material.color.a - speed;
			fadePanel.renderer.material.color = fadeOutColor;
			yield return null;
		}
		fadePanel.active = false;
		// Prompts for a rating on the level equal to rateLimit, or once on level 58. The level-58
		// case saves a flag so it is not shown again.
		if (LevelManager.nowLevel == GameVO.rateLimit && !GameVO.isRated)
		{
			GameVO.RateNow();
		}
		else if (LevelManager.nowLevel == 58 && !GameVO.isRated && !GameVO.is225Rated)
		{
			GameVO.RateNow();
			GameVO.is225Rated = true;
			UnityEngine.PlayerPrefs.SetInt("is225Rated", 1);
		}
	}

	/// <summary>
	/// Moves one step per frame from the step text to the win step text with a sound, until nowStep
	/// reaches 0. It then reveals one star every 0.5 s, each with a particle, shows the high-score
	/// badge, takes the screenshot and, a second later, enables the share toggles.
	/// </summary>
	public virtual System.Collections.IEnumerator showWinAnimation()
	{
		isAnimation = true;
		winStep = 0;
		while (true)
		{
			winStep++;
			nowStep--;
			setStepTxt(nowStep);
			setWinStepTxt(winStep);
			SoundManager.instance.playSound(SoundManager.SCORE);
			if (nowStep == 0)
			{
				break;
			}
			yield return null;
		}
		yield return new UnityEngine.WaitForSeconds(0.5f);
		SoundManager.instance.playSound(SoundManager.STAR);
		star1.SetActiveRecursively(true);
		// Each star particle is parented to winPanel and placed at the matching star's local
		// position, with rotation and scale reset.
		UnityEngine.GameObject newParticle = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(starPaticle);
		newParticle.transform.parent = winPanel.transform;
		newParticle.transform.localPosition = new UnityEngine.Vector3(-80f, 27f, -30f);
		UnityEngine.Quaternion particleRotation = newParticle.transform.localRotation;
		particleRotation.eulerAngles = new UnityEngine.Vector3(0f, 0f, 0f);
		newParticle.transform.localRotation = particleRotation;
		newParticle.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
		if (hasStar >= 2)
		{
			yield return new UnityEngine.WaitForSeconds(0.5f);
			SoundManager.instance.playSound(SoundManager.STAR);
			star2.SetActiveRecursively(true);
			newParticle = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(starPaticle);
			newParticle.transform.parent = winPanel.transform;
			newParticle.transform.localPosition = new UnityEngine.Vector3(0f, 32f, -30f);
			particleRotation = newParticle.transform.localRotation;
			particleRotation.eulerAngles = new UnityEngine.Vector3(0f, 0f, 0f);
			newParticle.transform.localRotation = particleRotation;
			newParticle.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
		}
		if (hasStar >= 3)
		{
			yield return new UnityEngine.WaitForSeconds(0.5f);
			SoundManager.instance.playSound(SoundManager.STAR);
			star3.SetActiveRecursively(true);
			newParticle = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(starPaticle);
			newParticle.transform.parent = winPanel.transform;
			newParticle.transform.localPosition = new UnityEngine.Vector3(90f, 27f, -30f);
			particleRotation = newParticle.transform.localRotation;
			particleRotation.eulerAngles = new UnityEngine.Vector3(0f, 0f, 0f);
			newParticle.transform.localRotation = particleRotation;
			newParticle.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
		}
		if (isNewScore)
		{
			yield return new UnityEngine.WaitForSeconds(0.5f);
			SoundManager.instance.playSound(SoundManager.COFFINSHAKE);
			highScore.SetActiveRecursively(true);
		}
		storeScreenShot();
		yield return new UnityEngine.WaitForSeconds(1f);
		((UIStateToggleBtn)xyBtn.GetComponent("UIStateToggleBtn")).controlIsEnabled = true;
		((UIStateToggleBtn)zsBtn.GetComponent("UIStateToggleBtn")).controlIsEnabled = true;
		isAnimation = false;
	}

	/// <summary>
	/// Jumps to the finished tally when the animation is cut short. winStep + nowStep is the
	/// original step count at every frame. The high-score badge and the particles are not shown
	/// here.
	/// </summary>
	private void showResult()
	{
		setStepTxt(0);
		setWinStepTxt(winStep + nowStep);
		star1.SetActiveRecursively(true);
		if (hasStar >= 2)
		{
			star2.SetActiveRecursively(true);
		}
		if (hasStar >= 3)
		{
			star3.SetActiveRecursively(true);
		}
	}

	/// <summary>
	/// Converts the global level to its local number, pads it to two digits and prefixes the big
	/// level and "A". For example, big level 2 and local level 7 give "2A07".
	/// </summary>
	public virtual void setLevelTxt(int l)
	{
		string levelStr = string.Empty;
		l = LevelSceneInit.switchGlobalLevelToLocalLevel(l);
		if (l < 10)
		{
			levelStr = ("0" + l);
		}
		else
		{
			levelStr = (string.Empty + l);
		}
		levelStr = (GameVO.currentBigLevel + "A" + levelStr);
		((SpriteText)levelTxt.GetComponent("SpriteText")).Text = levelStr;
	}

	/// <summary>
	/// Pads to three digits: 7 gives "007", 42 gives "042" and 123 stays "123".
	/// </summary>
	public virtual void setStepTxt(int s)
	{
		string stepStr = string.Empty;
		if (s < 10)
		{
			stepStr = ("00" + s);
		}
		else if (s < 100)
		{
			stepStr = ("0" + s);
		}
		else
		{
			stepStr = (string.Empty + s);
		}
		((SpriteText)stepTxt.GetComponent("SpriteText")).Text = stepStr;
	}

	public virtual void setWinStepTxt(int s)
	{
		string stepStr = string.Empty;
		if (s < 10)
		{
			stepStr = ("00" + s);
		}
		else if (s < 100)
		{
			stepStr = ("0" + s);
		}
		else
		{
			stepStr = (string.Empty + s);
		}
		((SpriteText)winStepTxt.GetComponent("SpriteText")).Text = stepStr;
	}

	/// <summary>
	/// Closes the pause panel, the opposite of pauseBtnClick, and clears isPop.
	/// </summary>
	public virtual void enShowPausePanel()
	{
		pausePanel.SetActiveRecursively(false);
		blackPanel.SetActiveRecursively(false);
		pauseBtn.SetActiveRecursively(true);
		GameControl.instance.isPop = false;
	}

	public virtual void backToLevelClick()
	{
		SoundManager.instance.playButton();
		// isOpenAch is set before the level scene begins loading.
		GameVO.isOpenAch = true;
		SceneManager.instance.StartCoroutine_Auto(SceneManager.instance.loadLevel("zLevelScene"));
	}

	public virtual void pauseBtnClick()
	{
		SoundManager.instance.playButton();
		pausePanel.SetActiveRecursively(true);
		blackPanel.SetActiveRecursively(true);
		pauseBtn.SetActiveRecursively(false);
		GameControl.instance.isPop = true;
	}

	public virtual void resumeBtnClick()
	{
		SoundManager.instance.playButton();
		enShowPausePanel();
	}

	/// <summary>
	/// Ignored while isPaused is true, which showWinPanel sets. Otherwise it closes the pause panel
	/// and restarts.
	/// </summary>
	public virtual void rePlayBtnClick()
	{
		if (!GameControl.instance.isPaused)
		{
			SoundManager.instance.playButton();
			resumeBtnClick();
			GameControl.instance.restart();
		}
	}

	public virtual void nextLevelClick()
	{
		SoundManager.instance.playButton();
		if (isAnimation)
		{
			StopCoroutine("showWinAnimation");
		}
		// The index is advanced first, and the checks below read the new value. The two group
		// boundaries are tested before the overall total. Only when no movie plays does the
		// current scene restart on the new level.
		LevelManager.getInstance().nextLevel();
		if (LevelManager.nowLevel == GameVO.level1TotalNum + 1)
		{
			PlayMovieSceneInit.isReplay = false;
			PlayMovieSceneInit.playMovieType = 2;
			PlayMovieSceneInit.moverPositionY = -1;
			SceneManager.instance.StartCoroutine_Auto(SceneManager.instance.loadLevel("zPlayMovieScene"));
		}
		else if (LevelManager.nowLevel == GameVO.level1TotalNum + GameVO.level2TotalNum + 1)
		{
			PlayMovieSceneInit.isReplay = false;
			PlayMovieSceneInit.playMovieType = 3;
			PlayMovieSceneInit.moverPositionY = -1;
			SceneManager.instance.StartCoroutine_Auto(SceneManager.instance.loadLevel("zPlayMovieScene"));
		}
		else if (LevelManager.nowLevel > LevelManager.totalLevel)
		{
			PlayMovieSceneInit.isReplay = false;
			PlayMovieSceneInit.playMovieType = 4;
			PlayMovieSceneInit.moverPositionY = -1;
			SceneManager.instance.StartCoroutine_Auto(SceneManager.instance.loadLevel("zPlayMovieScene"));
		}
		else
		{
			GameControl.instance.restart();
			winPanel.SetActiveRecursively(false);
			blackPanel.SetActiveRecursively(false);
			pauseBtn.SetActiveRecursively(true);
		}
	}

	/// <summary>
	/// Restarts the same level and hides the win panel. Unlike rePlayBtnClick, it does not check
	/// isPaused.
	/// </summary>
	public virtual void winReplayClick()
	{
		SoundManager.instance.playButton();
		if (isAnimation)
		{
			StopCoroutine("showWinAnimation");
		}
		GameControl.instance.restart();
		winPanel.SetActiveRecursively(false);
		blackPanel.SetActiveRecursively(false);
		pauseBtn.SetActiveRecursively(true);
	}

	/// <summary>
	/// Finishes the tally first. When zs is now selected, it opens its panel and the two share
	/// buttons, records type 1 and deselects xy. When zs is unselected, it hides them.
	/// </summary>
	public virtual void xzsBtnClick()
	{
		SoundManager.instance.playButton();
		if (isAnimation)
		{
			StopCoroutine("showWinAnimation");
		}
		showResult();
		UIStateToggleBtn uibtn = (UIStateToggleBtn)zsBtn.GetComponent("UIStateToggleBtn");
		if (uibtn.StateName == "selected")
		{
			selectPanelZS.active = true;
			txBtn.active = true;
			xlBtn.active = true;
			nowSelectedType = 1;
			selectPanelXY.active = false;
			((UIStateToggleBtn)xyBtn.GetComponent("UIStateToggleBtn")).SetToggleState("unselected");
		}
		else
		{
			selectPanelZS.active = false;
			txBtn.active = false;
			xlBtn.active = false;
		}
	}

	/// <summary>
	/// Mirrors xzsBtnClick for the xy toggle, recording type 2 and deselecting zs.
	/// </summary>
	public virtual void wxyBtnClick()
	{
		SoundManager.instance.playButton();
		if (isAnimation)
		{
			StopCoroutine("showWinAnimation");
		}
		showResult();
		UIStateToggleBtn uibtn = (UIStateToggleBtn)xyBtn.GetComponent("UIStateToggleBtn");
		if (uibtn.StateName == "selected")
		{
			selectPanelXY.active = true;
			txBtn.active = true;
			xlBtn.active = true;
			nowSelectedType = 2;
			selectPanelZS.active = false;
			((UIStateToggleBtn)zsBtn.GetComponent("UIStateToggleBtn")).SetToggleState("unselected");
		}
		else
		{
			selectPanelXY.active = false;
			txBtn.active = false;
			xlBtn.active = false;
		}
	}

	/// <summary>
	/// Closes all share UI, then passes 2 as the first argument to the call matching
	/// nowSelectedType. xlBtnClick passes 1 instead.
	/// </summary>
	public virtual void txBtnClick()
	{
		SoundManager.instance.playButton();
		((UIStateToggleBtn)xyBtn.GetComponent("UIStateToggleBtn")).SetToggleState("unselected");
		((UIStateToggleBtn)zsBtn.GetComponent("UIStateToggleBtn")).SetToggleState("unselected");
		selectPanelXY.active = false;
		selectPanelZS.active = false;
		txBtn.active = false;
		xlBtn.active = false;
		if (nowSelectedType == 1)
		{
			GameVO.showOauthChallenge(2, nowWBBigLevel, nowWBLittleLevel, nowWBStep, nowWBStar);
		}
		else if (nowSelectedType == 2)
		{
			GameVO.showOauthPride(2, nowWBBigLevel, nowWBLittleLevel, nowWBStep, nowWBStar);
		}
	}

	public virtual void xlBtnClick()
	{
		SoundManager.instance.playButton();
		((UIStateToggleBtn)xyBtn.GetComponent("UIStateToggleBtn")).SetToggleState("unselected");
		((UIStateToggleBtn)zsBtn.GetComponent("UIStateToggleBtn")).SetToggleState("unselected");
		selectPanelXY.active = false;
		selectPanelZS.active = false;
		txBtn.active = false;
		xlBtn.active = false;
		if (nowSelectedType == 1)
		{
			GameVO.showOauthChallenge(1, nowWBBigLevel, nowWBLittleLevel, nowWBStep, nowWBStar);
		}
		else if (nowSelectedType == 2)
		{
			GameVO.showOauthPride(1, nowWBBigLevel, nowWBLittleLevel, nowWBStep, nowWBStar);
		}
	}

	/// <summary>
	/// Captures at most once per win, because the flag is cleared only in showWinPanel.
	/// </summary>
	public virtual void storeScreenShot()
	{
		if (!isStoreScreenShot)
		{
			UnityEngine.Application.CaptureScreenshot("screenShot.png");
			isStoreScreenShot = true;
		}
	}
}
