using UnityEngine;

/// <summary>
/// The game's shared state: chapter sizes, the chosen chapter, the screen's resolution, the flags
/// kept in PlayerPrefs (read once per start) and the calls into the phone's services.
/// </summary>
public class GameVO
{
	public static int level1TotalNum = 33;
	public static int level2TotalNum = 26;
	public static int level3TotalNum = 50;
	public static int currentBigLevel = 1;
	// The level after whose win the rating prompt shows.
	public static int rateLimit = 15;
	// Where a share dialog was opened from: 1 the main menu.
	public static int alertScene;
	public static bool isOpenAch;
	public static bool isShowBuyAlertInThisGame;
	public static bool isEnabledSound = PlayerPrefs.GetInt("isEnabledSound", 1) == 1;
	public static bool isbigLevel2AnimationShown = PlayerPrefs.GetInt("isbigLevel2AnimationShown") == 1;
	public static bool isbigLevel3AnimationShown = PlayerPrefs.GetInt("isbigLevel3AnimationShown") == 1;
	public static bool is225Rated = PlayerPrefs.GetInt("is225Rated") == 1;
	public static bool isRated = PlayerPrefs.GetInt("isRated") == 1;
	public static bool isShared = PlayerPrefs.GetInt("isShared") == 1;
	// Never saved: a purchase holds for this start only.
	public static bool isBuyLevel3;

	static GameVO()
	{
		// On a first start level 1 is the level to play.
		if (PlayerPrefs.GetInt("currentLevel") == 0)
			PlayerPrefs.SetInt("currentLevel", 1);
	}

	public static string resolution
	{
		get
		{
			string size = Mathf.Max(Screen.width, Screen.height) + ":" + Mathf.Min(Screen.width, Screen.height);
			if (size == "960:640" || size == "800:480" || size == "854:480")
				return size;
			return "others";
		}
	}

	public static void showAdvertisement ()
	{
		PhoneServices.ShowAd();
	}

	public static void RateNow ()
	{
		PhoneServices.AskForRating();
	}

	public static void showOauthDefault (int network)
	{
		PhoneServices.Share(network, "default");
	}

	public static void showOauthChallenge (int network, int bigLevel, int level, int step, int star)
	{
		PhoneServices.Share(network, "challenge " + bigLevel + "-" + level + " in " + step + " steps, " + star + " stars");
	}

	public static void showOauthPride (int network, int bigLevel, int level, int step, int star)
	{
		PhoneServices.Share(network, "pride " + bigLevel + "-" + level + " in " + step + " steps, " + star + " stars");
	}

	public static void ShowHaveToShare ()
	{
		PhoneServices.Alert("have to share");
	}

	public static void showBuyAlert ()
	{
		if (PhoneServices.Buy("chapter 3"))
			isBuyLevel3 = true;
	}

	public static void PlayMovie (int type)
	{
		PhoneServices.PlayFullScreenMovie("movie" + type + ".mp4", "PlayMovie", "PlayMovieCallBack");
	}
}
