/// <summary>
/// Runs scene transitions behind the LoadingInit overlay. loadLevel fades the music, raises the
/// overlay camera, and picks new textures unless leaving the movie scene. It loads zEmptyScene and
/// then the target, lowers the overlay, and shows an ad after menu scenes when isOpenAch is set.
/// The movie callbacks load their scene and lower the overlay.
/// </summary>
[System.Serializable]
public class SceneManager : UnityEngine.MonoBehaviour
{
	public static SceneManager instance;
	public virtual void Start () 
	{
		SceneManager.instance = this;
	}
	public virtual System.Collections.IEnumerator loadLevel (string name) 
	{
		SoundManager.instance.StartCoroutine_Auto(SoundManager.instance.stopBg());
		LoadingInit.instance.gameObject.camera.depth = 5;
		// Leaving the movie scene keeps the current loading textures.
		if (UnityEngine.Application.loadedLevelName != "zPlayMovieScene") 
		{
			LoadingInit.instance.changeTexture();
		}
		if (name == "zPlayMovieScene") 
		{
			// The movie scene is started without waiting, so the overlay stays raised until a
			// movie callback lowers it.
			UnityEngine.Application.LoadLevelAsync("zPlayMovieScene");
		}
		else
		{
			// zEmptyScene finishes loading before the target starts, so the two scenes are never
			// loaded together.
			UnityEngine.AsyncOperation asyncOperation = UnityEngine.Application.LoadLevelAsync("zEmptyScene");
			yield return asyncOperation;
			asyncOperation = UnityEngine.Application.LoadLevelAsync(name);
			yield return asyncOperation;
			LoadingInit.instance.gameObject.camera.depth = -5;
			if (GameVO.isOpenAch) 
			{
				if (name == "zMainMenuScene" || name == "zBigLevelScene" || name == "zLevelScene") 
				{
					GameVO.showAdvertisement();
					GameVO.isOpenAch = false;
				}
			}
		}
	}
	public virtual System.Collections.IEnumerator startMovieCallBack () 
	{
		UnityEngine.AsyncOperation asyncOperation = UnityEngine.Application.LoadLevelAsync("zGameScene");
		yield return asyncOperation;
		LoadingInit.instance.gameObject.camera.depth = -5;
	}
	public virtual System.Collections.IEnumerator endMovieCallBack () 
	{
		UnityEngine.AsyncOperation asyncOperation = UnityEngine.Application.LoadLevelAsync("zMainMenuScene");
		yield return asyncOperation;
		LoadingInit.instance.gameObject.camera.depth = -5;
	}
	public virtual void Main () 
	{
	}
}
