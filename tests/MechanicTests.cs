/*
 * Checks the puzzle mechanics of the game scene by replaying named scenarios through the Harness,
 * then reading sound lines, the step counter and coffin positions. Scenario results carry a keys
 * string and a numbers array. Tests replay parts of the keys with Keys and use the numbers as
 * expected grid cells or step counts. Half reads a private splitCoffin field of
 * GameControl.instance by reflection, and Count counts exact log lines. StepAfter and
 * PlayAndPressOnce together check that a restart resets the counter even when a key arrives right
 * after it.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Harness;

public class MechanicTests
{
	static GameObject Half(int n)
	{
		// Reads the private instance field splitCoffin1 or splitCoffin2. If the field is renamed,
		// GetField returns null and GetValue throws.
		return (GameObject)typeof(GameControl).GetField("splitCoffin" + n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameControl.instance);
	}

	static int Count(string line) { return Lines.Count(l => l == line); }

	// The step counter first shown after the line: a restart's 000, unless a key was taken first.
	static string StepAfter(string line) { return Lines.SkipWhile(l => l != line).First(l => l.StartsWith("text stepTxt")); }

	// Plays a scenario that ends in a restart, with one key more pressed as soon as input opens.
	static void PlayAndPressOnce(string name)
	{
		// Presses the scenario's last key once more and then R; for example, keys ending in D send
		// DR.
		string keys = Play(name, 1).keys;
		Keys(keys.Substring(keys.Length - 1) + "R");
	}

	[Fact]
	public void SwitchesMoveBridgesCornerOnlyWhenStanding()
	{
		Start();
		Play("roundLying");
		Assert.Equal(1, Count("sound upBridgeSound"));
		Play("cornerLying");
		Assert.Equal(0, Count("sound upBridgeSound"));
		Play("cornerStanding");
		Assert.Equal(1, Count("sound upBridgeSound"));
		Play("lower");
		Assert.Equal(1, Count("sound downBridgeSound"));
		// The counter shows three digits, so 011 means eleven steps.
		Assert.Equal("text stepTxt 011", Last("text stepTxt"));
		// A split half on a bridge that the other half's switch lowers falls; a key waits for the
		// restarted level, and the fall's pillar colliders go.
		PlayAndPressOnce("halfFalls");
		Assert.Equal("text stepTxt 000", StepAfter("sound fallSound"));
		Assert.False(GameObject.Find("pillarColliderPrefab(Clone)"));
	}

	[Fact]
	public void ChangeableSwitchUndoesItselfOnTheNextPress()
	{
		Start();
		Play("toggle", 2);
		Assert.Equal(1, Count("sound upBridgeSound"));
		Assert.Equal(0, Count("sound downBridgeSound"));
		// Keys from index 10 onward press the changeable switch again, which lowers the bridge
		// that the first press raised.
		Keys(Scenario("toggle").keys.Substring(10));
		Assert.Equal(1, Count("sound upBridgeSound"));
		Assert.Equal(1, Count("sound downBridgeSound"));
	}

	[Fact]
	public void SplitChooseAHalfMoveOnlyItAndMergeInOrder()
	{
		Start();
		var split = Play("split");
		Assert.Contains("sound splitSound", Lines);
		// A grid cell (i, j) sits at world x = -3j + 7.5 and z = 3i - 16.5, at height 1.5. For i =
		// 6, j = 2 that gives (1.5, 1.5, 1.5).
		Assert.Equal(new Vector3(-3 * split.numbers[1] + 7.5f, 1.5f, 3 * split.numbers[0] - 16.5f), Half(1).transform.position);
		Assert.Equal(new Vector3(-3 * split.numbers[3] + 7.5f, 1.5f, 3 * split.numbers[2] - 16.5f), Half(2).transform.position);
		// Right after the split, the second half is the selected one.
		Assert.Equal("splitSelected", Half(2).renderer.material.mainTexture.name);
		string keys = Scenario("merge").keys;
		// In the merge keys, index 16 switches the selection, index 17 moves only the chosen half,
		// and the keys from 18 up to but not including the last one bring the halves back
		// together.
		Keys(keys.Substring(16, 1));
		Assert.Equal("splitSelected", Half(1).renderer.material.mainTexture.name);
		Assert.Equal("splitUnselected", Half(2).renderer.material.mainTexture.name);
		Vector3 other = Half(2).transform.position;
		Vector3 chosen = Half(1).transform.position;
		Keys(keys.Substring(17, 1));
		Assert.Equal(other, Half(2).transform.position);
		Assert.NotEqual(chosen, Half(1).transform.position);
		Keys(keys.Substring(18, keys.Length - 19));
		Assert.Contains("sound unionSound", Lines);
		Keys("R");
		AssertStandsOn(Scenario("merge").numbers[0], Scenario("merge").numbers[1]);
	}

	[Fact]
	public void TeleportMovesTheStandingCoffinToItsTarget()
	{
		Start();
		var s = Play("teleport");
		Assert.Contains("sound flashMove1", Lines);
		Assert.Contains("sound flashMove2", Lines);
		AssertStandsOn(s.numbers[0], s.numbers[1]);
	}

	[Fact]
	public void BrittleTileBreaksFallingPillarDropsJumpPadThrows()
	{
		Start();
		Play("brittle");
		Assert.Contains("sound pillarFallSound", Lines);
		// Breaking through the brittle tile restarts the level, so the counter is back at 000.
		Assert.Equal("text stepTxt 000", Last("text stepTxt"));
		Play("pillar");
		// The pillar scenario alone does not drop the coffin; the fall sound comes only after the
		// extra R.
		Assert.DoesNotContain("sound fallSound", Lines);
		Keys("R");
		Assert.Contains("sound fallSound", Lines);
		var jump = Play("jump");
		Assert.Contains("sound jumpSound", Lines);
		// numbers[0] is the expected step count, formatted to three digits the way the counter
		// shows it: 7 becomes 007.
		Assert.Equal("text stepTxt " + jump.numbers[0].ToString("000"), Last("text stepTxt"));
	}

	[Fact]
	public void GlassWallsRefuseMovesAndLyingAcrossOneRestarts()
	{
		Start();
		Play("glassRow");
		Keys("D");
		// The move into the glass wall is refused, so the counter stays at 001.
		Assert.Equal("text stepTxt 001", Last("text stepTxt"));
		Play("glassColumn");
		Keys("R");
		Assert.Equal("text stepTxt 007", Last("text stepTxt"));
		PlayAndPressOnce("glassAcross");
		Assert.Equal("text stepTxt 000", StepAfter("sound glassSound"));
	}
}
