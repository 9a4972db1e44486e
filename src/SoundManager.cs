/// <summary>
/// Holds every game AudioSource and plays one by string key, doing nothing while
/// GameVO.isEnabledSound is false. Background volume is changed by coroutines that share
/// bgSoundStatus: stopBg and litteBg set it to 1 and fade down, and bigBgSound sets it to 2 and
/// fades up. Each loop stops once the flag no longer matches its own value, so starting a new fade
/// ends the one already running.
/// </summary>
[System.Serializable]
public class SoundManager : UnityEngine.MonoBehaviour
{
	public UnityEngine.AudioSource switchSound;
	public UnityEngine.AudioSource upBridgeSound;
	public UnityEngine.AudioSource pillarFallSound;
	public UnityEngine.AudioSource bgSound;
	public UnityEngine.AudioSource splitSound;
	public UnityEngine.AudioSource upCoffinSound;
	public UnityEngine.AudioSource unionSound;
	public UnityEngine.AudioSource fallSound;
	public UnityEngine.AudioSource scoreSound;
	public UnityEngine.AudioSource[] moveSounds;
	public UnityEngine.AudioSource litteMoveSound;
	public UnityEngine.AudioSource body0Sound;
	public UnityEngine.AudioSource downBridgeSound;
	public UnityEngine.AudioSource jumpSound;
	public UnityEngine.AudioSource flashMove1;
	public UnityEngine.AudioSource flashMove2;
	public UnityEngine.AudioSource glassSound;
	public UnityEngine.AudioSource buttonSound;
	public UnityEngine.AudioSource starSound;
	public UnityEngine.AudioSource coffinShakeSound;
	public UnityEngine.AudioSource bigLevel_move1;
	public UnityEngine.AudioSource bigLevel_pong1;
	public UnityEngine.AudioSource bigLevel_move2;
	public UnityEngine.AudioSource bigLevel_pong2;
	public static SoundManager instance;
	/// <summary>
	/// Keys are compared with string ==, which checks value, so any string with the same text
	/// selects the same sound.
	/// </summary>
	public static string SWITCH = "SWITCH";
	public static string UPBRIDGE = "UPBRIDGE";
	public static string PILLARFALL = "PILLARFALL";
	public static string BG = "BG";
	public static string SPLIT = "SPLIT";
	public static string UPCOFFIN = "UPCOFFIN";
	public static string UNION = "UNION";
	public static string FALL = "FALL";
	public static string SCORE = "SCORE";
	public static string MOVE = "MOVE";
	public static string LITTLEMOVE = "LITTLEMOVE";
	public static string BODY0 = "BODY0";
	public static string DOWNBRIDGE = "DOWNBRIDGE";
	public static string STAR = "STAR";
	public static string COFFINSHAKE = "COFFINSHAKE";
	public static string BIGLEVEL_MOVE1 = "BIGLEVEL_MOVE1";
	public static string BIGLEVEL_PONG1 = "BIGLEVEL_PONG1";
	public static string BIGLEVEL_MOVE2 = "BIGLEVEL_MOVE2";
	public static string BIGLEVEL_PONG2 = "BIGLEVEL_PONG2";
	public static string JUMP = "JUMP";
	public static string FLASHMOVE1 = "FLASHMOVE1";
	public static string FLASHMOVE2 = "FLASHMOVE2";
	public static string GLASS = "GLASS";
	private int bgSoundStatus;
	public virtual void Start () 
	{
		SoundManager.instance = this;
	}
	public virtual System.Collections.IEnumerator stopBg () 
	{
		// At 0.02 per frame, fading from full volume to silence takes about 50 frames; a later
		// bigBgSound stops it early.
		bgSoundStatus = 1;
		if (bgSound != null) 
		{
			while (bgSound.volume > 0 && bgSoundStatus == 1) 
			{
				bgSound.volume = bgSound.volume - 0.02f;
				yield return null;
			}
		}
	}
	public virtual System.Collections.IEnumerator litteBg () 
	{
		// Lowers volume by 0.05 per frame until it reaches 0.4 or below, about 12 frames from full
		// volume.
		bgSoundStatus = 1;
		while (bgSound.volume > 0.4f && bgSoundStatus == 1) 
		{
			bgSound.volume = bgSound.volume - 0.05f;
			yield return null;
		}
	}
	public virtual void playButton () 
	{
		if (!GameVO.isEnabledSound) 
		{
			return;
		}
		// Play(0) starts the button sound with no delay.
		buttonSound.Play(0);
	}
	public virtual void playSound (string type) 
	{
		if (!GameVO.isEnabledSound) 
		{
			return;
		}
		UnityEngine.AudioSource asource = null;
		if (type == SoundManager.SWITCH) 
		{
			asource = switchSound;
		}
		else if (type == SoundManager.UPBRIDGE) 
		{
			asource = upBridgeSound;
		}
		else if (type == SoundManager.PILLARFALL) 
		{
			asource = pillarFallSound;
		}
		else if (type == SoundManager.BG) 
		{
			// The music restarts from volume 0, and bigBgSound raises it by 0.01 per frame, about
			// 100 frames to full, cancelling any running fade-out.
			asource = bgSound;
			bgSound.volume = 0;
			StartCoroutine_Auto(bigBgSound());
		}
		else if (type == SoundManager.SPLIT) 
		{
			asource = splitSound;
		}
		else if (type == SoundManager.UPCOFFIN) 
		{
			asource = upCoffinSound;
		}
		else if (type == SoundManager.UNION) 
		{
			asource = unionSound;
		}
		else if (type == SoundManager.FALL) 
		{
			asource = fallSound;
		}
		else if (type == SoundManager.SCORE) 
		{
			asource = scoreSound;
		}
		else if (type == SoundManager.MOVE) 
		{
			// Random.Range excludes the upper bound, so any entry of moveSounds can play.
			asource = moveSounds[UnityEngine.Random.Range(0, moveSounds.Length)];
		}
		else if (type == SoundManager.LITTLEMOVE) 
		{
			asource = litteMoveSound;
		}
		else if (type == SoundManager.BODY0) 
		{
			asource = body0Sound;
		}
		else if (type == SoundManager.DOWNBRIDGE) 
		{
			asource = downBridgeSound;
		}
		else if (type == SoundManager.STAR) 
		{
			asource = starSound;
		}
		else if (type == SoundManager.COFFINSHAKE) 
		{
			asource = coffinShakeSound;
		}
		else if (type == SoundManager.BIGLEVEL_MOVE1) 
		{
			asource = bigLevel_move1;
		}
		else if (type == SoundManager.BIGLEVEL_PONG1) 
		{
			asource = bigLevel_pong1;
		}
		else if (type == SoundManager.BIGLEVEL_MOVE2) 
		{
			asource = bigLevel_move2;
		}
		else if (type == SoundManager.BIGLEVEL_PONG2) 
		{
			asource = bigLevel_pong2;
		}
		else if (type == SoundManager.JUMP) 
		{
			asource = jumpSound;
		}
		else if (type == SoundManager.FLASHMOVE1) 
		{
			asource = flashMove1;
		}
		else if (type == SoundManager.FLASHMOVE2) 
		{
			asource = flashMove2;
		}
		else if (type == SoundManager.GLASS) 
		{
			asource = glassSound;
		}
		else
		{
			// An unknown key only logs "no sound".
			UnityEngine.Debug.LogError("no sound");
		}
		asource.Play();
	}
	private System.Collections.IEnumerator bigBgSound () 
	{
		// Status 2 stops the loop in any running stopBg or litteBg on their next frame.
		bgSoundStatus = 2;
		while (bgSound.volume < 1 && bgSoundStatus == 2) 
		{
			bgSound.volume = bgSound.volume + 0.01f;
			yield return null;
		}
	}
	public virtual void Main () 
	{
	}
}
