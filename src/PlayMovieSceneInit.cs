/// <summary>
/// Plays a movie chosen by static fields that callers set before loading this scene. When the movie
/// ends, PlayMovieCallBack loads the game scene for type 1; for other types it loads the level list
/// on replay, and otherwise the big-level map.
/// </summary>
[System.Serializable]
public class PlayMovieSceneInit : UnityEngine.MonoBehaviour
{
	public static int playMovieType;
	public static bool isReplay;
	public static float moverPositionY;
	public virtual void Start () 
	{
		GameVO.PlayMovie(playMovieType);
	}
	public virtual void PlayMovieCallBack () 
	{
		if (playMovieType == 1) 
		{
			SceneManager.instance.StartCoroutine_Auto(SceneManager.instance.loadLevel("zGameScene"));
		}
		else
		{
			if (isReplay) 
			{
				SceneManager.instance.StartCoroutine_Auto(SceneManager.instance.loadLevel("zLevelScene"));
			}
			else
			{
				SceneManager.instance.StartCoroutine_Auto(SceneManager.instance.loadLevel("zBigLevelScene"));
			}
		}
	}
	public virtual void Main () 
	{
	}
}
