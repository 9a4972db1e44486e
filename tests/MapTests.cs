/*
 * Drives the chapter select and level map screens through the static Harness helpers, and checks
 * results in the logged Lines, PlayerPrefs, GameVO flags, loaded scene names and scene object
 * materials. Each test seeds progress with Start using preference pairs such as currentLevel and
 * per-level star counts, then sends taps and waits with Do. Stars builds those pairs for a range
 * of levels. Materials reads the renderer materials under a button, so star and lock states can be
 * compared as whole arrays. One test also runs the program itself from a temp folder that holds a
 * playerprefs.txt file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

public class MapTests
{
	/// <summary>
	/// Builds an inclusive range of level keys that all share one star count: Stars(1, 3, 2) gives
	/// level1, level2 and level3 at 2 each, because Range takes to - from + 1 = 3 items.
	/// </summary>
	static (string, int)[] Stars(int from, int to, int stars)
	{
		return Enumerable.Range(from, to - from + 1).Select(i => ("level" + i, stars)).ToArray();
	}

	/// <summary>
	/// Returns the material name of every Renderer under the named object, in
	/// GetComponentsInChildren order, so a star background and its three star states can be
	/// asserted as one array.
	/// </summary>
	static string[] Materials(string button)
	{
		return GameObject.Find(button).GetComponentsInChildren(typeof(Renderer)).Select(r => ((Renderer)r).material.name).ToArray();
	}

	[Fact]
	public void ChapterSelectCountsStarsOpensChapterTwoOnceAndGoesHomeWithAd()
	{
		Start(false, ("currentLevel", 34), ("level1", 3), ("level2", 2));
		// With the chapter two unlock already marked as shown, the first visit is a plain chapter
		// select.
		GameVO.isbigLevel2AnimationShown = true;
		Do("tap playBtn", "wait 1");
		// The chapter one label begins with 5, the sum of 3 stars for level1 and 2 for level2.
		Assert.Contains("text level1Txt 5B99", Lines);
		Assert.False(ButtonOf("p3Btn").controlIsEnabled);
		// Clearing the flag makes the next visit play the chapter two unlock: its sound, the
		// unlocked material and the saved flag.
		GameVO.isbigLevel2AnimationShown = false;
		Do("tap homeBtn", "tap playBtn", "wait 4");
		Assert.Contains("sound bigLevel_pong2", Lines);
		Assert.Equal("p2_unlock", GameObject.Find("p2").renderer.material.name);
		Assert.Equal(1, PlayerPrefs.GetInt("isbigLevel2AnimationShown"));
		Assert.Contains("text level2Txt 0B78", Lines);
		// Exactly one ad line is logged over both visits so far.
		Assert.Single(Lines, "service ad");
		Do("tap homeBtn", "tap playBtn", "wait 4");
		// The saved flag keeps the second revisit from playing the unlock sound again.
		Assert.Single(Lines, "sound bigLevel_pong2");
		Do("tap p2Btn");
		Assert.Equal("zLevelScene", Application.loadedLevelName);
		Assert.Equal(2, GameVO.currentBigLevel);
	}

	[Fact]
	public void ChapterThreeStaysShutUnpaidAndOpensWithAllStarsOrAPurchase()
	{
		// Levels 1 to 58 have three stars and level59 has two, so chapter three falls short of
		// full stars and asks for a purchase.
		Start(false, Stars(1, 58, 3).Append(("currentLevel", 60)).Append(("level59", 2)).ToArray());
		GameVO.isbigLevel2AnimationShown = true;
		Do("tap playBtn", "wait 1", "tap homeBtn", "tap playBtn", "wait 1");
		Assert.Single(Lines, "service buy prompt chapter 3");
		Do("tap p3Btn");
		// Tapping the shut chapter prompts again and stays on chapter select, with no purchase
		// recorded.
		Assert.Equal(2, Lines.Count(l => l == "service buy prompt chapter 3"));
		Assert.Equal("zBigLevelScene", Application.loadedLevelName);
		Assert.False(GameVO.isBuyLevel3);
		BigLevelSceneInit chapters = (BigLevelSceneInit)GameObject.Find("BigLevel").GetComponent(typeof(BigLevelSceneInit));
		// Setting the purchase flag and then running checkLevel3Again opens chapter three in the
		// running scene and saves its unlock flag.
		GameVO.isBuyLevel3 = true;
		chapters.StartCoroutine(chapters.checkLevel3Again());
		Do("wait 4", "tap p3Btn");
		Assert.Equal(1, PlayerPrefs.GetInt("isbigLevel3AnimationShown"));
		Assert.Equal(3, GameVO.currentBigLevel);
		Assert.Equal("zLevelScene", Application.loadedLevelName);
		// Every level of chapters 1 and 2 at three stars opens it without a purchase.
		Start(false, Stars(1, 59, 3).Append(("currentLevel", 60)).ToArray());
		GameVO.isbigLevel2AnimationShown = true;
		Do("tap playBtn", "wait 4");
		Assert.Equal(1, PlayerPrefs.GetInt("isbigLevel3AnimationShown"));
		Assert.DoesNotContain("service buy prompt chapter 3", Lines);
		Assert.Contains("text level3Txt 0B150", Lines);
		// A saved "isBuyLevel3" line is no purchase: the program itself, started on it, stays shut.
		string folder = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllLines(Path.Combine(folder, "playerprefs.txt"), new[] { "currentLevel=60", "isbigLevel2AnimationShown=1", "isBuyLevel3=1" });
		// RunPlayer takes newline-separated commands, and its output is split into lines. Two
		// prompts, one from the visit and one from the tap, and no level scene load show that the
		// tap was refused.
		string[] run = RunPlayer(folder, "tap playBtn\nwait 3\ntap p3Btn\n").Split('\n');
		Assert.Equal(2, run.Count(l => l == "service buy prompt chapter 3"));
		Assert.DoesNotContain("scene zLevelScene", run);
	}

	[Fact]
	public void LevelMapMarksFinishedCurrentAndLockedLevels()
	{
		Start(false, Stars(1, 10, 3).Append(("level11", 1)).Append(("currentLevel", 12)).ToArray());
		Do("tap playBtn", "tap p1Btn");
		LevelSceneInit map = (LevelSceneInit)GameObject.Find("LevelMap").GetComponent(typeof(LevelSceneInit));
		Assert.Equal("sky1", map.sky.renderer.material.mainTexture.name);
		Assert.Equal(0.34f, map.list.ScrollPosition);
		Assert.Equal("PlayLevel11", ButtonOf("L11").methodToInvoke);
		Assert.Equal(new[] { "t_starBg", "t_starLight", "t_starDark", "t_starDark" }, Materials("L11"));
		Assert.Equal(new[] { "t_starBg", "t_starLight", "t_starLight", "t_starLight" }, Materials("L1"));
		Assert.Equal("PlayLevel12", ButtonOf("L12").methodToInvoke);
		Assert.Equal("L12", GameObject.Find("coffin(Clone)").transform.parent.name);
		Assert.Equal("", ButtonOf("L13").methodToInvoke);
		Assert.Equal(new[] { "t_knock" }, Materials("L13"));
		Assert.False(GameObject.Find("replayBtn"));
		Do("tilt 0 1 0");
		Assert.Equal(10, GameObject.Find("container1(Clone)").transform.rotation.eulerAngles.y, 1);
		Do("drag up");
		Assert.Single(Lines, "service ad");
		Do("tap backBtn");
		Assert.Equal("zBigLevelScene", Application.loadedLevelName);
		Assert.Equal(2, Lines.Count(l => l == "service ad"));
	}

	[Fact]
	public void ReplayPlaysTheChapterMovieAndReturnsToTheListEnd()
	{
		Start(false, ("currentLevel", 34));
		GameVO.isbigLevel2AnimationShown = true;
		Do("tap playBtn", "tap p1Btn");
		Assert.True(GameObject.Find("replayBtn"));
		GameObject.Find("List").GetComponent<UIScrollList>().ScrollListTo(0.9f);
		Do("tap replayBtn", "wait 1");
		Assert.Contains("service movie movie2.mp4", Lines);
		Assert.Equal("zLevelScene", Application.loadedLevelName);
		Assert.Equal(1.000988f, GameObject.Find("List").GetComponent<UIScrollList>().ScrollPosition);
	}
}
