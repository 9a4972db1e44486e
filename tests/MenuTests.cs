/*
 * Covers the boot sequence, scene changes, main menu buttons and the sound manager. Start boots
 * into the main menu. Tests then tap buttons with Do, advance time with Engine.Frame and
 * Engine.Run, or start coroutines on the LoadingInit, SceneManager, MainMenuInit and SoundManager
 * singletons directly. Results are read from the logged Lines, the loading overlay camera depth,
 * GameVO flags and PlayerPrefs. The sound choice is also checked across two runs of the program
 * itself that share one temp folder.
 */
using System.IO;
using System.Linq;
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
		// A depth of -5 keeps the loading camera behind the scene cameras; it goes to 5 while a
		// scene change is in progress.
		Assert.Equal(-5, LoadingInit.instance.camera.depth);
		Assert.Contains(LoadingInit.instance.bg.renderer.material.mainTexture, LoadingInit.instance.loadings);
		Assert.Contains(LoadingInit.instance.t.renderer.material.mainTexture, LoadingInit.instance.texts);
		Assert.True(GameObject.Find("Loading"));
		// A first start saves currentLevel as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));
	}

	[Fact]
	public void SceneChangeRaisesOverlayPassesEmptySceneAndShowsAdOnceAtMenus()
	{
		Start();
		GameVO.isOpenAch = true;
		SceneManager.instance.StartCoroutine(SceneManager.instance.loadLevel("zBigLevelScene"));
		// The depth is already 5 before any frame runs, so loadLevel raises the overlay before its
		// first yield.
		Assert.Equal(5, LoadingInit.instance.camera.depth);
		Engine.Frame();
		// After a single frame, the music has already started fading.
		Assert.True(SoundManager.instance.bgSound.volume < 1);
		Engine.Run(1);
		int empty = Lines.IndexOf("scene zEmptyScene");
		// The empty scene is loaded before the target scene.
		Assert.True(empty >= 0 && Lines.IndexOf("scene zBigLevelScene") > empty);
		Assert.Equal(-5, LoadingInit.instance.camera.depth);
		Assert.Single(Lines, "service ad");
		Assert.False(GameVO.isOpenAch);
		// The movie callbacks load their scene straight away.
		SceneManager.instance.StartCoroutine(SceneManager.instance.endMovieCallBack());
		Engine.Run(0.5f);
		Assert.Equal("zMainMenuScene", Application.loadedLevelName);
		Assert.Single(Lines, "service ad");
	}

	[Fact]
	public void SoundChoiceIsSavedAndShownOnTheNextStart()
	{
		Start();
		Do("tap setOffBtn");
		Assert.True(GameObject.Find("setOnBtn"));
		Assert.False(GameObject.Find("setOffBtn"));
		Assert.True(SoundManager.instance.bgSound.volume <= 0);
		Assert.Equal(0, PlayerPrefs.GetInt("isEnabledSound"));
		Do("tap setOnBtn");
		Assert.True(SoundManager.instance.bgSound.volume >= 1);
		Assert.Equal(1, PlayerPrefs.GetInt("isEnabledSound"));
		// Two starts of the program itself: the second shows the first one's choice.
		string folder = Directory.CreateTempSubdirectory().FullName;
		// The first run turns sound off. The second run sends no commands and reads the prefs that
		// the first run left in the same folder.
		Assert.Contains("setOnBtn hidden", RunPlayer(folder, "tap setOffBtn\n"));
		string second = RunPlayer(folder, "");
		Assert.Contains("setOffBtn hidden", second);
		// With sound saved as off, no background music line is logged.
		Assert.DoesNotContain("sound bgSound", second);
	}

	[Fact]
	public void PlayOpensChapterSelectOrTheChapterTwoMovieFirst()
	{
		Start();
		Do("tap playBtn");
		Assert.Equal("zBigLevelScene", Application.loadedLevelName);
		// Starting at currentLevel 34 makes Play show the chapter two movie before chapter select
		// loads.
		Start(false, ("currentLevel", 34));
		Do("tap playBtn");
		Assert.Contains("service movie movie2.mp4", Lines);
		Assert.True(Lines.IndexOf("scene zPlayMovieScene") < Lines.IndexOf("scene zBigLevelScene"));
	}

	[Fact]
	public void RateShareAndMenuButtonsOffAndOn()
	{
		Start();
		Do("tap infoBtn", "tap facebookBtn", "tap twitterBtn");
		Assert.Contains("service rating prompt", Lines);
		Assert.Contains("service share network 1: default", Lines);
		Assert.Contains("service share network 2: default", Lines);
		Assert.Equal(1, GameVO.alertScene);
		MainMenuInit.instance.disableAllBtn();
		// While disableAllBtn is in effect, tapping playBtn leaves the main menu scene in place.
		Do("tap playBtn");
		Assert.Equal("zMainMenuScene", Application.loadedLevelName);
		MainMenuInit.instance.StartCoroutine(MainMenuInit.instance.enableAllBtn());
		// enableAllBtn waits before enabling, so infoBtn is still off right after it starts, and
		// all five buttons are on after 0.4 s.
		Assert.False(ButtonOf("infoBtn").controlIsEnabled);
		Engine.Run(0.4f);
		Assert.True(new[] { "setOffBtn", "playBtn", "facebookBtn", "twitterBtn", "infoBtn" }.All(b => ButtonOf(b).controlIsEnabled));
	}

	[Fact]
	public void SoundEffectsPlayOnlyWithSoundOnAndMusicFades()
	{
		Start();
		SoundManager sound = SoundManager.instance;
		sound.playSound(SoundManager.JUMP);
		sound.playButton();
		Assert.Contains("sound jumpSound", Lines);
		Assert.Contains("sound buttonSound", Lines);
		sound.StartCoroutine(sound.litteBg());
		Engine.Run(1);
		// litteBg brings the music down to between 0.35 and 0.4 within one second.
		Assert.InRange(sound.bgSound.volume, 0.35f, 0.4f);
		sound.StartCoroutine(sound.stopBg());
		Engine.Run(1);
		Assert.True(sound.bgSound.volume <= 0);
		sound.playSound(SoundManager.BG);
		Engine.Run(2);
		// Playing BG brings the volume back to at least 1 within two seconds.
		Assert.True(sound.bgSound.volume >= 1);
		GameVO.isEnabledSound = false;
		// Clearing Lines first lets Empty prove that neither call logs anything while sound is
		// disabled.
		Lines.Clear();
		sound.playSound(SoundManager.SPLIT);
		sound.playButton();
		Assert.Empty(Lines);
	}

	[Fact]
	public void FrameCounterLabelsFramesOfEachSecond()
	{
		Start();
		Do("tap playBtn", "tap p1Btn", "tap L1");
		Assert.Contains("label 60 -1", Lines);
	}

	[Fact]
	public void DecorationsAnimateFollowTiltAndSpin()
	{
		Start();
		// Six anubis sprite lines appear at start, none more by 2 s, and six more by 6 s.
		Assert.Equal(6, Lines.Count(l => l.StartsWith("sprite anubis")));
		Assert.Contains("sprite anubis frame 830,830", Lines);
		Engine.Run(2);
		Assert.Equal(6, Lines.Count(l => l.StartsWith("sprite anubis")));
		Engine.Run(4);
		Assert.Equal(12, Lines.Count(l => l.StartsWith("sprite anubis")));
		Do("tilt 0 5 0");
		Assert.Equal(-320, GameObject.Find("anubis").transform.localPosition.x, 1);
		Assert.Equal(129, GameObject.Find("menuBg").transform.localPosition.x, 1);
		Transform spinner = GameObject.Find("spinner").transform;
		float before = spinner.localRotation.eulerAngles.z;
		Engine.Frame();
		// The spinner turns 4 degrees per frame, wrapped at 360.
		Assert.Equal((before + 4) % 360, spinner.localRotation.eulerAngles.z, 1);
	}
}
