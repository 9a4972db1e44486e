/// <summary>
/// Keeps one loading overlay alive across scene loads. Start moves the background and text for the
/// screen resolution, marks the object to survive scene loads, publishes the instance, and picks
/// random textures. It raises its camera depth to 5 so the overlay draws on top while the main menu
/// loads in the background, then drops it to -5. SceneManager later raises the depth again and
/// calls changeTexture for each transition.
/// </summary>
[System.Serializable]
public class LoadingInit : UnityEngine.MonoBehaviour
{
	public UnityEngine.Texture2D[] loadings;
	public UnityEngine.Texture2D[] texts;
	public static LoadingInit instance;
	public UnityEngine.GameObject bg;
	public UnityEngine.GameObject t;
	public virtual System.Collections.IEnumerator Start () 
	{
		string resolution = GameVO.resolution;
		switch (resolution)
		{
		case "960:640":
			break;
		case "800:480":
			bg.transform.localPosition = new UnityEngine.Vector3(0, -32.63f, 498.65f);
			t.transform.localPosition = new UnityEngine.Vector3(149, -231.7f, 498.65f);
			break;
		case "854:480":
			bg.transform.localPosition = new UnityEngine.Vector3(0, -49.9f, 466.11f);
			t.transform.localPosition = new UnityEngine.Vector3(149, -211.8f, 466);
			break;
		// "others" uses the same placement as 854:480, and 960:640 keeps the scene's own
		// placement.
		case "others":
			bg.transform.localPosition = new UnityEngine.Vector3(0, -49.9f, 466.11f);
			t.transform.localPosition = new UnityEngine.Vector3(149, -211.8f, 466);
			break;
		}
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		changeTexture();
		LoadingInit.instance = this;
		gameObject.camera.depth = 5;
		yield return new UnityEngine.WaitForSeconds(0.2f);
		UnityEngine.AsyncOperation asyncOperation = UnityEngine.Application.LoadLevelAsync("zMainMenuScene");
		yield return asyncOperation;
		gameObject.camera.depth = -5;
	}
	public virtual void changeTexture () 
	{
		bg.renderer.material.mainTexture = getRandomBgTexure();
		t.renderer.material.mainTexture = getRandomTextTexure();
	}
	public virtual UnityEngine.Texture2D getRandomBgTexure () 
	{
		// Random.Range with int arguments excludes the upper bound, so every index into loadings
		// can be chosen.
		int index = UnityEngine.Random.Range(0, loadings.Length);
		return loadings[index];
	}
	public virtual UnityEngine.Texture2D getRandomTextTexure () 
	{
		int index = UnityEngine.Random.Range(0, texts.Length);
		return texts[index];
	}
	public virtual void Main () 
	{
	}
}
