/// <summary>
/// Runs the main menu. Start publishes the instance, shows whichever sound button fits the saved
/// setting, starts background music when sound is on, and shifts the button panel for 800:480 and
/// 854:480 screens. The click handlers play the button sound and then load scenes through
/// SceneManager, toggle sound, or call GameVO. disableAllBtn turns every button off at once, and
/// the enableAllBtn coroutine turns them back on after 0.3 seconds.
/// </summary>
[System.Serializable]
public class MainMenuInit : UnityEngine.MonoBehaviour
{
	public bool isPopUp;
	public UnityEngine.GameObject setOnButton;
	public UnityEngine.GameObject setOffButton;
	public UnityEngine.GameObject playButton;
	public UnityEngine.GameObject faceBookButton;
	public UnityEngine.GameObject twitterButton;
	public UnityEngine.GameObject infoButton;
	public UnityEngine.Transform btnsPannel;
	public static MainMenuInit instance;
	public virtual void Start () 
	{
		MainMenuInit.instance = this;
		isPopUp = false;
		// The two buttons always show opposite states: the "on" button is visible while sound is
		// off, so pressing it turns sound on.
		setOnButton.SetActiveRecursively(!GameVO.isEnabledSound);
		setOffButton.SetActiveRecursively(GameVO.isEnabledSound);
		if (GameVO.isEnabledSound) 
		{
			SoundManager.instance.playSound(SoundManager.BG);
		}
		string resolution = GameVO.resolution;
		switch (resolution)
		{
		case "960:640":
			break;
		case "800:480":
			btnsPannel.localPosition = new UnityEngine.Vector3(340.6f, 0, 0);
			break;
		case "854:480":
			btnsPannel.localPosition = new UnityEngine.Vector3(380, 0, 0);
			break;
		case "others":
			break;
		}
	}
	public virtual void Update () 
	{
	}
	public virtual System.Collections.IEnumerator enableAllBtn () 
	{
		yield return new UnityEngine.WaitForSeconds(0.3f);
		Utils.getButtonScript(setOnButton).controlIsEnabled = true;
		Utils.getButtonScript(setOffButton).controlIsEnabled = true;
		Utils.getButtonScript(playButton).controlIsEnabled = true;
		Utils.getButtonScript(faceBookButton).controlIsEnabled = true;
		Utils.getButtonScript(twitterButton).controlIsEnabled = true;
		Utils.getButtonScript(infoButton).controlIsEnabled = true;
	}
	public virtual void disableAllBtn () 
	{
		Utils.getButtonScript(setOnButton).controlIsEnabled = false;
		Utils.getButtonScript(setOffButton).controlIsEnabled = false;
		Utils.getButtonScript(playButton).controlIsEnabled = false;
		Utils.getButtonScript(faceBookButton).controlIsEnabled = false;
		Utils.getButtonScript(twitterButton).controlIsEnabled = false;
		Utils.getButtonScript(infoButton).controlIsEnabled = false;
	}
	public virtual void playBtnClick () 
	{
		SoundManager.instance.playButton();
		int currentLevel = UnityEngine.PlayerPrefs.GetInt("currentLevel");
		// Once saved progress is past the last level of big level 1 and the big level 2 animation
		// has not been shown, movie type 2 plays first; with isReplay false, the movie callback
		// then loads zBigLevelScene.
		if (currentLevel > GameVO.level1TotalNum && !GameVO.isbigLevel2AnimationShown) 
		{
			PlayMovieSceneInit.isReplay = false;
			PlayMovieSceneInit.playMovieType = 2;
			// -1 keeps LevelSceneInit from jumping the list to its end.
			PlayMovieSceneInit.moverPositionY = -1;
			SceneManager.instance.StartCoroutine_Auto(SceneManager.instance.loadLevel("zPlayMovieScene"));
		}
		else
		{
			SceneManager.instance.StartCoroutine_Auto(SceneManager.instance.loadLevel("zBigLevelScene"));
		}
	}
	public virtual void setOffClick () 
	{
		GameVO.isEnabledSound = false;
		// The music fades out through a coroutine, and the choice is saved as 0 or 1 under
		// "isEnabledSound".
		SoundManager.instance.StartCoroutine_Auto(SoundManager.instance.stopBg());
		SoundManager.instance.playButton();
		MainMenuInit.instance.setOnButton.SetActiveRecursively(true);
		MainMenuInit.instance.setOffButton.SetActiveRecursively(false);
		UnityEngine.PlayerPrefs.SetInt("isEnabledSound", 0);
	}
	public virtual void setOnClick () 
	{
		GameVO.isEnabledSound = true;
		// Playing BG starts the music at volume 0 and fades it in.
		SoundManager.instance.playSound(SoundManager.BG);
		SoundManager.instance.playButton();
		MainMenuInit.instance.setOnButton.SetActiveRecursively(false);
		MainMenuInit.instance.setOffButton.SetActiveRecursively(true);
		UnityEngine.PlayerPrefs.SetInt("isEnabledSound", 1);
	}
	public virtual void infoBtnClick () 
	{
		SoundManager.instance.playButton();
		GameVO.RateNow();
	}
	public virtual void facebookBtnClick () 
	{
		SoundManager.instance.playButton();
		// The facebook handler passes 1 and the twitter handler passes 2; both then set alertScene
		// to 1.
		GameVO.showOauthDefault(1);
		GameVO.alertScene = 1;
	}
	public virtual void twitterBtnClick () 
	{
		SoundManager.instance.playButton();
		GameVO.showOauthDefault(2);
		GameVO.alertScene = 1;
	}
	public virtual void Main () 
	{
	}
}
