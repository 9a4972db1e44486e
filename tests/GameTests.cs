/*
 * Drives the whole game through Harness: each fact calls Start, which resets the engine, the saved
 * settings file and GameVO's flags, then opens levels through the scene loader, presses keys or
 * taps buttons and runs frames, and finally checks the printed lines kept in Lines. Lines are
 * matched by prefix, such as "text stepTxt", "sound ..." or "service ...", and Last picks the most
 * recent one with a given prefix, so the order of output matters. The level routes come from
 * data/routes.txt, one "level keys" line per level.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

public class GameTests
{
	/// <summary>
	/// Each level is opened and Lines cleared, so indices count from the route's first key, and the
	/// win is the first "sound upCoffinSound" line. The last step line before that sound must equal
	/// the level's bestStep padded to three digits, e.g. bestStep 7 gives "text stepTxt 007".
	/// </summary>
	[Fact]
	public void EveryLevelIsWonByItsRouteInBestSteps()
	{
		Start();
		foreach (string[] w in Routes().Select(l => l.Split(' ')))
		{
			int level = int.Parse(w[0]);
			OpenLevel(level);
			Lines.Clear();
			Keys(w[1]);
			int win = Lines.IndexOf("sound upCoffinSound");
			Assert.True(win > 0, "level " + level + " not won: " + string.Join(" | ", Lines.Where(l => l.StartsWith("text"))));
			// Take(win) keeps only lines printed before the win sound, so the counter reset to 000
			// that follows a win is not the one read.
			string steps = Lines.Take(win).Last(l => l.StartsWith("text stepTxt"));
			Assert.Equal("text stepTxt " + LevelManager.getInstance().getCurrentLevel().bestStep.ToString("000"), steps);
		}
		// Checked after the loop, so a route file of the wrong length fails even when every listed
		// route wins.
		Assert.Equal(109, Routes().Length);
	}

	/// <summary>
	/// Throws when no active, undestroyed object has that name, since Find then returns null.
	/// </summary>
	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

	/// <summary>
	/// With currentLevel 40 saved and the chapter-two animation already marked shown, L3 on page 2
	/// must open level 36, which is 33 chapter-one levels plus 3 (the same boundary OpenLevel uses)
	/// and is shown as "2A03". Level 1 from page 1 must play movie1 first.
	/// </summary>
	[Fact]
	public void LevelButtonsOpenTheGlobalLevelAndLevelOneAfterTheOpeningMovie()
	{
		Start(false, ("currentLevel", 40));
		GameVO.isbigLevel2AnimationShown = true;
		Do("tap playBtn", "tap p2Btn", "tap L3");
		Assert.Equal(36, LevelManager.nowLevel);
		Assert.Contains("text levelTxt 2A03", Lines);
		Do("tap pauseBtn", "tap returnLevelBtn", "tap backBtn", "tap p1Btn", "tap L1");
		Assert.Contains("service movie movie1.mp4", Lines);
		// IndexOf finds the first movie scene load and LastIndexOf the last game scene load, so
		// the game scene must open after the movie.
		Assert.True(Lines.IndexOf("scene zPlayMovieScene") < Lines.LastIndexOf("scene zGameScene"));
		Assert.Equal("text levelTxt 1A01", Last("text levelTxt"));
	}

	/// <summary>
	/// playMovieType 3 with isReplay false must play movie3 and end on the chapter map; with
	/// isReplay true the same load must end on the level map instead.
	/// </summary>
	[Fact]
	public void StoryMoviesGoOnToChapterSelectOrBackToTheMap()
	{
		Start();
		PlayMovieSceneInit.playMovieType = 3;
		PlayMovieSceneInit.isReplay = false;
		SceneManager.instance.StartCoroutine(SceneManager.instance.loadLevel("zPlayMovieScene"));
		Engine.Run(1);
		Assert.Contains("service movie movie3.mp4", Lines);
		Assert.Equal("zBigLevelScene", Application.loadedLevelName);
		PlayMovieSceneInit.isReplay = true;
		SceneManager.instance.StartCoroutine(SceneManager.instance.loadLevel("zPlayMovieScene"));
		Engine.Run(1);
		Assert.Equal("zLevelScene", Application.loadedLevelName);
	}

	/// <summary>
	/// Level 5 must start with the coffin dropped to a height of about 3. The first move is a key
	/// press and the second a swipe typed through the start's command, and both must count. Up is
	/// then pressed in pairs, at most 12 times, until the counter reads 000, and the fall sound
	/// must have played.
	/// </summary>
	[Fact]
	public void CoffinDropsInRollsCountsStepsAndRestartsAfterAFall()
	{
		Start();
		OpenLevel(5);
		Assert.Contains("text levelTxt 1A05", Lines);
		Assert.InRange(At("coffin").y, 2.9f, 3.1f);
		string route = Route(5);
		Keys(route.Substring(0, 1));
		Assert.Equal("text stepTxt 001", Last("text stepTxt"));
		// Turns the route's second letter into a swipe direction; Settle's two opening frames let
		// the touch begin and then move.
		Program.Command("swipe " + (route[1] == 'U' ? "up" : route[1] == 'D' ? "down" : route[1] == 'L' ? "left" : "right"));
		Settle();
		Assert.Equal("text stepTxt 002", Last("text stepTxt"));
		for (int n = 0; n < 12 && Last("text stepTxt") != "text stepTxt 000"; n++) Keys("UU");
		Assert.Contains("sound fallSound", Lines);
		Assert.Equal("text stepTxt 000", Last("text stepTxt"));
	}

	/// <summary>
	/// Winning level 1 must save currentLevel 2 and 3 stars for level1, show 7 steps on the win
	/// panel with the third star and the high score, and write screenShot.png under the persistent
	/// data path.
	/// </summary>
	[Fact]
	public void WinningSavesStarsAndProgressCountsStepsOverAndStoresAScreenshot()
	{
		Start();
		OpenLevel(1);
		Keys(Route(1));
		Engine.Run(5);
		Assert.Equal(2, PlayerPrefs.GetInt("currentLevel"));
		Assert.Equal(3, PlayerPrefs.GetInt("level1"));
		Assert.Equal("text winStepTxt 007", Last("text winStepTxt"));
		Assert.Equal("text stepTxt 000", Last("text stepTxt"));
		Assert.Equal("star3 shown", Last("star3"));
		Assert.Equal("highScore shown", Last("highScore"));
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "screenShot.png")));
		// A replayed level keeps the progress and stars already saved, and shows no new score.
		PlayerPrefs.SetInt("currentLevel", 50);
		Do("tap winReplayBtn");
		Keys(Route(1));
		Engine.Run(5);
		Assert.Equal(50, PlayerPrefs.GetInt("currentLevel"));
		Assert.Equal("highScore hidden", Last("highScore"));
		Assert.DoesNotContain("service rating prompt", Lines);
		// The rating prompt must appear once on winning level GameVO.rateLimit and once more on
		// level 58, after which is225Rated is saved as 1.
		OpenLevel(GameVO.rateLimit);
		Keys(Route(GameVO.rateLimit));
		Engine.Run(5);
		// Exactly one prompt so far: the replayed level 1 gave none and level rateLimit gave this
		// one.
		Assert.Single(Lines, "service rating prompt");
		OpenLevel(58);
		Keys(Route(58));
		Engine.Run(5);
		Assert.Equal(2, Lines.Count(l => l == "service rating prompt"));
		Assert.Equal(1, PlayerPrefs.GetInt("is225Rated"));
	}

	/// <summary>
	/// After winning level 1, replay resets the counter and next level opens "1A02". Each row of
	/// the table pairs a chapter's last level with the movie its next level plays: 33 gives movie2,
	/// 59 movie3 and 109 movie4, each ending on the chapter map.
	/// </summary>
	[Fact]
	public void AfterAWinNextLevelOrChapterMovieReplayOrMap()
	{
		Start();
		OpenLevel(1);
		Keys(Route(1));
		Do("tap winReplayBtn");
		Assert.Equal("text stepTxt 000", Last("text stepTxt"));
		Keys(Route(1));
		Do("tap winNextLevelBtn");
		Assert.Equal("text levelTxt 1A02", Last("text levelTxt"));
		int[,] movies = { { 33, 2 }, { 59, 3 }, { 109, 4 } };
		for (int m = 0; m < 3; m++)
		{
			OpenLevel(1);
			// Set after level 1 is open, so that nextLevelClick works from this level rather than
			// from level 1.
			LevelManager.nowLevel = movies[m, 0];
			GameSceneInit.instance.nextLevelClick();
			Engine.Run(1);
			Assert.Contains("service movie movie" + movies[m, 1] + ".mp4", Lines);
			Assert.Equal("zBigLevelScene", Application.loadedLevelName);
		}
		OpenLevel(1);
		Keys(Route(1));
		Do("tap winReturnLevelBtn");
		Assert.Equal("zLevelScene", Application.loadedLevelName);
	}

	/// <summary>
	/// Opening the xy panel must remove the zs panel and set zsBtn back to "unselected". Tapping
	/// txBtn must share on network 2 with the "pride" text and close both the panel and its
	/// buttons, and tapping xlBtn from the zs panel must share on network 1 with the "challenge"
	/// text.
	/// </summary>
	[Fact]
	public void ShareOneResultPanelAtATimeThroughEitherNetwork()
	{
		Start();
		OpenLevel(1);
		Keys(Route(1));
		Engine.Run(5);
		Do("tap zsBtn");
		Assert.True(GameObject.Find("selectPanelZS") && GameObject.Find("txBtn") && GameObject.Find("xlBtn"));
		Do("tap xyBtn");
		Assert.True(GameObject.Find("selectPanelXY"));
		Assert.False(GameObject.Find("selectPanelZS"));
		Assert.Equal("unselected", ((UIStateToggleBtn)ButtonOf("zsBtn")).StateName);
		Do("tap txBtn");
		Assert.Contains("service share network 2: pride 1-1 in 7 steps, 3 stars", Lines);
		Assert.False(GameObject.Find("selectPanelXY") || GameObject.Find("txBtn"));
		Do("tap zsBtn", "tap xlBtn");
		Assert.Contains("service share network 1: challenge 1-1 in 7 steps, 3 stars", Lines);
	}

	/// <summary>
	/// While the pause panel is up, a key press leaves the counter at 000; after resume the same
	/// key counts 1. Replay from pause must reset the counter, and returning to the map must load
	/// zLevelScene.
	/// </summary>
	[Fact]
	public void PauseStopsMovesUntilResumedAndOffersRestartAndMap()
	{
		Start();
		OpenLevel(3);
		string first = Route(3).Substring(0, 1);
		Do("tap pauseBtn");
		Assert.True(GameObject.Find("pausePanel"));
		Keys(first);
		Assert.Equal("text stepTxt 000", Last("text stepTxt"));
		Do("tap resumeBtn");
		Assert.False(GameObject.Find("pausePanel"));
		Keys(first);
		Assert.Equal("text stepTxt 001", Last("text stepTxt"));
		Do("tap pauseBtn", "tap replayBtn");
		Assert.Equal("text stepTxt 000", Last("text stepTxt"));
		Do("tap pauseBtn", "tap returnLevelBtn");
		Assert.Equal("zLevelScene", Application.loadedLevelName);
	}

	/// <summary>
	/// On level 1 the tutorial must ignore D and count R, the route's first key, and the hint
	/// coffin must move. On level 2 the hint starts at (-6, 1.5, 13.5), must reach x -25.5 and z
	/// 10.5 after some key, and must be gone after the win.
	/// </summary>
	[Fact]
	public void TutorialsTakeOnlyTheRouteAndMoveTheHint()
	{
		Start();
		OpenLevel(1);
		Vector3 demo = At("teachCoffinPrefab(Clone)");
		Keys("D");
		Assert.Equal("text stepTxt 000", Last("text stepTxt"));
		Keys("R");
		Assert.Equal("text stepTxt 001", Last("text stepTxt"));
		Assert.NotEqual(demo, At("teachCoffinPrefab(Clone)"));
		Keys(Route(1).Substring(1));
		Assert.Contains("sound upCoffinSound", Lines);
		OpenLevel(2);
		Assert.Equal(new Vector3(-6, 1.5f, 13.5f), At("teachCoffinPrefab(Clone)"));
		bool moved = false;
		foreach (char k in Route(2))
		{
			Keys(k.ToString());
			GameObject hint = GameObject.Find("teachCoffinPrefab(Clone)");
			// The && relies on the stub's bool conversion, so a missing or destroyed hint counts
			// as not moved rather than throwing.
			moved |= hint && hint.transform.position.x == -25.5f && hint.transform.position.z == 10.5f;
		}
		Assert.True(moved);
		Assert.False(GameObject.Find("teachCoffinPrefab(Clone)"));
	}

	/// <summary>
	/// RRDR leaves the coffin on face six: after 1.5 s idle nothing is hidden, by 2.5 s the coffin
	/// is hidden and the animation prefab is in, by 3.6 s they swap back, after 5.2 s more it plays
	/// again, and a key press must cancel it at once.
	/// </summary>
	[Fact]
	public void IdleAnimationAfterFaceSixAndAMoveCancelsIt()
	{
		Start();
		OpenLevel(1);
		Keys("RRDR");
		Engine.Run(1.5f);
		Assert.DoesNotContain("coffin hidden", Lines);
		Engine.Run(1);
		// The trailing space keeps lines about coffinAnimationPrefab, whose name also starts with
		// "coffin", out of the match.
		Assert.Equal("coffin hidden", Last("coffin "));
		Assert.True(GameObject.Find("coffinAnimationPrefab(Clone)"));
		Engine.Run(1.1f);
		Assert.Equal("coffin shown", Last("coffin "));
		Assert.False(GameObject.Find("coffinAnimationPrefab(Clone)"));
		Engine.Run(5.2f);
		Assert.Equal("coffin hidden", Last("coffin "));
		Keys("R");
		Assert.Equal("coffin shown", Last("coffin "));
		Assert.False(GameObject.Find("coffinAnimationPrefab(Clone)"));
	}

	/// <summary>
	/// Three restarts in a row from pause must ask nothing and the fourth must show the share
	/// alert. With isShared set, a fifth shows none; Lines is cleared first so the earlier alert
	/// does not count.
	/// </summary>
	[Fact]
	public void FourthRestartInARowAsksToShareUnlessShared()
	{
		Start();
		OpenLevel(3);
		for (int n = 0; n < 3; n++) Do("tap pauseBtn", "tap replayBtn");
		Assert.DoesNotContain("service alert have to share", Lines);
		Do("tap pauseBtn", "tap replayBtn");
		Assert.Contains("service alert have to share", Lines);
		GameVO.isShared = true;
		Lines.Clear();
		Do("tap pauseBtn", "tap replayBtn");
		Assert.DoesNotContain("service alert have to share", Lines);
	}

	// Where a coffin standing on cell (i, j) is drawn.
	[Fact]
	public void VariantLevelsStartTransposedMirroredOrBoth()
	{
		Start();
		// Each row is level, i, j. AssertStandsOn maps cell (i, j) to x = -3j + 7.5 and z = 3i -
		// 16.5, so level 5's cell (5, 8) must put the coffin at x -16.5, z -1.5.
		int[,] cases = { { 5, 5, 8 }, { 6, 3, 19 }, { 3, 5, 17 } };
		for (int c = 0; c < 3; c++)
		{
			OpenLevel(cases[c, 0]);
			AssertStandsOn(cases[c, 1], cases[c, 2]);
		}
	}
}
