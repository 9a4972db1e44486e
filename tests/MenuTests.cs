using UnityEngine;
using Xunit;
using static Harness;

public class MenuTests
{
	[Fact]
	public void BootShowsLoadingThenMainMenuAndKeepsTheOverlay()
	{
		Start();
		Assert.Equal("zMainMenuScene", Application.loadedLevelName);
		Assert.Equal(-5, LoadingInit.instance.camera.depth);
		Assert.Contains(LoadingInit.instance.bg.renderer.material.mainTexture, LoadingInit.instance.loadings);
		Assert.Contains(LoadingInit.instance.t.renderer.material.mainTexture, LoadingInit.instance.texts);
		Assert.True(GameObject.Find("Loading"));
		Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));
	}
}
