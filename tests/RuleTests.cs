/*
 * Tests level data parsing, coffin face tracking, level number conversion and star scoring. Read
 * calls LevelManager's private static readLevels by reflection on a fixed header followed by the
 * given text. It wraps element 1 of the returned Hashtable array in a Level. AssertLevel checks
 * the start, body, action, split and glass positions of such a level, so one row of expected cells
 * per rotation value tests parsing and the rotation transform together.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Harness;

public class RuleTests
{
	// A level read the way LevelManager reads its data file.
	public static Level Read(string text, int best = 20)
	{
		MethodInfo read = typeof(LevelManager).GetMethod("readLevels", BindingFlags.NonPublic | BindingFlags.Static);
		// The header gives level 1 the chosen best step count, start 2 3 and a zero camera line.
		return new Level(((Hashtable[])read.Invoke(null, new object[] { "level 1\nbest " + best + "\nstart 2 3\ncamera 0 0 0 0 0 0 0\n" + text }))[1]);
	}

	const string Bodies = "body 4 5 6 | 1 7 8 c\nbody 6 3 3 | 4 4 | 4 6\nbody 8 1 2 | 1 1 2\nbody 8 2 5 | -1 2 5\nmap 1 1\n111\n";

	static void AssertAt(int i, int j, Position p)
	{
		Assert.Equal((i, j), (p.i, p.j));
	}

	/// <summary>
	/// start, body and action are (i, j) pairs, and split holds both halves' cells. glassH and
	/// glassV add a third number, the index into glassArray, which swaps between rotations 1 and 3
	/// and the others.
	/// </summary>
	static void AssertLevel(Level l, int[] start, int[] body, int[] action, int[] split, int[] glassH, int[] glassV)
	{
		AssertAt(start[0], start[1], l.boxStartPosition);
		Body round = (Body)l.bodyArray[0];
		AssertAt(body[0], body[1], round.position);
		// The round body's own map cell holds 10.
		Assert.Equal(10, l.map[body[0], body[1]]);
		AssertAt(action[0], action[1], round.actions[0].relativePosition);
		Body halves = (Body)l.bodyArray[1];
		AssertAt(split[0], split[1], halves.relativaPosition[0]);
		AssertAt(split[2], split[3], halves.relativaPosition[1]);
		Body h = (Body)l.glassArray[glassH[2]];
		Assert.Equal(1, h.actions[0].actionType);
		AssertAt(glassH[0], glassH[1], h.position);
		Body v = (Body)l.glassArray[glassV[2]];
		Assert.Equal(-1, v.actions[0].actionType);
		AssertAt(glassV[0], glassV[1], v.position);
	}

	[Fact]
	public void VariantsTransposeMirrorOrBothWithBodiesActionsAndGlass()
	{
		// Rotation 1 swaps i and j, so start 2 3 becomes 3 2. Rotation 2 mirrors j as 22 - j, so 3
		// becomes 19. Rotation 3 does both: 2 3 becomes 3 2, then 3 20.
		AssertLevel(Read(Bodies), new[] { 2, 3 }, new[] { 5, 6 }, new[] { 7, 8 }, new[] { 4, 4, 4, 6 }, new[] { 1, 2, 0 }, new[] { 2, 5, 1 });
		AssertLevel(Read("rotation 1\n" + Bodies), new[] { 3, 2 }, new[] { 6, 5 }, new[] { 8, 7 }, new[] { 4, 4, 6, 4 }, new[] { 5, 2, 1 }, new[] { 2, 1, 0 });
		AssertLevel(Read("rotation 2\n" + Bodies), new[] { 2, 19 }, new[] { 5, 16 }, new[] { 7, 14 }, new[] { 4, 18, 4, 16 }, new[] { 1, 20, 0 }, new[] { 2, 16, 1 });
		AssertLevel(Read("rotation 3\n" + Bodies), new[] { 3, 20 }, new[] { 6, 17 }, new[] { 8, 15 }, new[] { 4, 18, 6, 18 }, new[] { 5, 20, 1 }, new[] { 2, 20, 0 });
		Assert.Equal(1, Read("rotation 1\n" + Bodies).map[1, 1]);
		// The map cell mirrors the same way, with 22 - 1 = 21.
		Assert.Equal(1, Read("rotation 2\n" + Bodies).map[1, 21]);
	}

	[Fact]
	public void CoffinFacesFollowEachRoll()
	{
		GameSceneInit faces = new GameObject("faces").AddComponent<GameSceneInit>();
		faces.initCoffinRotation();
		// Starting from initCoffinRotation, a left roll reports face 6, right returns to 1, and up
		// gives 2 with front 3.
		Assert.Equal(6, faces.updateCoffinRotation("left"));
		Assert.Equal(1, faces.updateCoffinRotation("right"));
		Assert.Equal(2, faces.updateCoffinRotation("up"));
		Assert.Equal(3, faces.getFront());
		Assert.Equal(1, faces.updateCoffinRotation("down"));
		Assert.Equal(2, faces.getFront());
		faces.updateCoffinRotation("right");
		faces.updateCoffinRotation("right");
		faces.updateCoffinRotation("right");
		Assert.Equal(1, faces.updateCoffinRotation("right"));
		// Four right rolls in a row return to face 1, and an unknown direction such as sideways
		// leaves it at 1.
		Assert.Equal(1, faces.updateCoffinRotation("sideways"));
	}

	[Fact]
	public void LevelNumbersTurnBetweenGlobalAndChapterLocal()
	{
		// Each row is chapter, local number, global number. Chapter 2 adds 33 (7 to 40) and
		// chapter 3 adds 59 (7 to 66). Chapter 4 gives -1 in both directions.
		int[,] cases = { { 1, 7, 7 }, { 2, 7, 40 }, { 3, 7, 66 } };
		for (int c = 0; c < 3; c++)
		{
			GameVO.currentBigLevel = cases[c, 0];
			Assert.Equal(cases[c, 2], LevelSceneInit.switchLocalLevelToGlobalLevel(cases[c, 1]));
			Assert.Equal(cases[c, 1], LevelSceneInit.switchGlobalLevelToLocalLevel(cases[c, 2]));
		}
		GameVO.currentBigLevel = 4;
		Assert.Equal(-1, LevelSceneInit.switchLocalLevelToGlobalLevel(7));
		Assert.Equal(-1, LevelSceneInit.switchGlobalLevelToLocalLevel(7));
	}

	[Fact]
	public void StarsFollowTheBestStepThresholds()
	{
		Start();
		OpenLevel(3);
		// Rows are best, steps taken, expected stars. For best 20 the boundaries fall at 22/23 and
		// 30/31; for best 100 at 105/106 and 120/121.
		int[,] cases = { { 20, 22, 3 }, { 20, 23, 2 }, { 20, 30, 2 }, { 20, 31, 1 }, { 100, 105, 3 }, { 100, 106, 2 }, { 100, 120, 2 }, { 100, 121, 1 } };
		for (int c = 0; c < cases.GetLength(0); c++)
		{
			// Resetting level3 before each row makes the saved stars come only from that row.
			PlayerPrefs.SetInt("level3", 0);
			// The stars are read right after StartCoroutine, so showWinPanel saves them before its
			// first yield.
			GameSceneInit.instance.StartCoroutine(GameSceneInit.instance.showWinPanel(new GameObject("c"), Read("map 1 1\n1", cases[c, 0]), cases[c, 1]));
			Assert.Equal(cases[c, 2], PlayerPrefs.GetInt("level3"));
		}
	}
}
