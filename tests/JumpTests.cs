/*
 * Drives the long jump and high jump through a Game session and checks the attempt board, saved
 * records and logged lines. Each test opens its own Game in a using block, moves to an event with
 * Goto, and feeds scripted steps through Do, RunUp or the HighJump helper. It then asserts on
 * texts, colours, tags, static flags and PlayerPrefs. A green attempt means it qualified and a red
 * one means it failed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JumpTests
{
	[Fact]
	public void ALongJumpFromTheBoardLandsInTheSandAndQualifies()
	{
		using (Game g = new Game())
		{
			g.Goto("longjump");
			g.Do("state Running");
			g.RunUp(0f, -29f, 50, 0.06f);
			// The action button only takes taps once ActionOne's image is a raycast target, so
			// this confirms the run-up ended where take-off is allowed.
			Assert.True(Game.Find("ActionOne").GetComponent<Image>().raycastTarget);
			g.Do("press", "wait 0.5", "release");
			Assert.True(AnimAthleteFunc.longjumped);
			g.Do("wait 3");
			Assert.InRange(Game.Metres("AttemptOne"), 6f, 9f);
			Assert.Equal(Game.Green, Game.Colour("AttemptOne"));
			// Exactly one object tagged implementHit means a single landing mark was left in the
			// sand.
			Assert.Single(GameObject.FindGameObjectsWithTag("implementHit"));
			Assert.True(eventListener.myPlayer.GetComponent<Animator>().GetBool("longjumpland"));
		}
	}

	[Fact]
	public void RunningThroughTheLongJumpFoulLineBeforeTakeOffIsAFoul()
	{
		using (Game g = new Game())
		{
			g.Goto("longjump");
			g.Do("state Running");
			// This is the qualifying run-up with no press, aimed at -32 instead of -29, so the
			// athlete reaches the foul line without taking off and the attempt reads 0.00M in red.
			g.RunUp(0f, -32f, 50, 0.06f);
			Assert.Equal("0.00M", Game.Text("AttemptOne"));
			Assert.Equal(Game.Red, Game.Colour("AttemptOne"));
		}
	}

	[Fact]
	public void AJumpPastTheRecordButShortOfTheSavedOneKeepsTheSavedOne()
	{
		// The callback runs before the game starts, so the saved long jump record is already 9.5
		// at start-up.
		using (Game g = new Game(() => PlayerPrefs.SetFloat("ljWR", 9.5f)))
		{
			// With WREvent5 lowered to 5, a 6 to 9 metre jump passes it but stays short of the
			// saved 9.5, which must then be neither overwritten nor replaced on the Record label.
			Game.Find("FinishLine").GetComponent<finishline>().WREvent5 = 5f;
			g.Goto("longjump");
			g.Do("state Running");
			g.RunUp(0f, -29f, 50, 0.06f);
			g.Do("press", "wait 0.5", "release", "wait 3");
			Assert.InRange(Game.Metres("AttemptOne"), 6f, 9f);
			Assert.Equal(9.5f, PlayerPrefs.GetFloat("ljWR"));
			Assert.Equal("9.50M", Game.Text("Record"));
		}
	}

	// Runs to the take-off zone, takes off, rises for a second, then is pushed over the bar and falls.
	static void HighJump(Game g)
	{
		g.Do("state Running");
		// Before the run-up the action button ignores taps.
		Assert.False(Game.Find("ActionOne").GetComponent<Image>().raycastTarget);
		g.RunUp(4.5f, 0f, 25, 0.06f);
		Assert.True(Game.Find("ActionOne").GetComponent<Image>().raycastTarget);
		g.Do("press", "release", "state HighJumpTO", "wait 1", "press", "wait 0.6", "anim HighJumpFall 0", "state HighJumpComplete", "wait 3", "release");
	}

	[Fact]
	public void TheBarMovesInSteps()
	{
		using (Game g = new Game())
		{
			g.Goto("highjump");
			GameObject bar = GameObject.FindGameObjectWithTag("highjumpOver").transform.parent.gameObject;
			float y = bar.transform.position.y;
			// One lift shows 1.85M and raises the bar object by 0.3 units, compared to three
			// decimals.
			g.Do("click EventListener HighJumpLift true");
			Assert.Equal("1.85M", Game.Text("AttemptOne"));
			Assert.Equal(y + 0.3f, bar.transform.position.y, 3);
			for (int i = 0; i < 20; i++) g.Do("click EventListener HighJumpLift false");
			Assert.Equal("1.50M", Game.Text("AttemptOne"));
			for (int i = 0; i < 30; i++) g.Do("click EventListener HighJumpLift true");
			Assert.Equal("2.50M", Game.Text("AttemptOne"));
		}
	}

	[Fact]
	public void TheSecondRoundStartsTheBarAt220()
	{
		using (Game g = new Game())
		{
			g.Goto("highjump");
			float y = GameObject.FindGameObjectWithTag("highjumpOver").transform.parent.position.y;
			g.Goto("discus");
			// Pressing RightArrow advances events until masterLevel is non-zero and the event is
			// highjump again. The limit of 30 presses ends the loop if that never happens.
			for (int i = 0; i < 30 && (EventCreator.masterLevel == 0 || eventListener.mEvent != "highjump"); i++) g.Do("key RightArrow");
			g.Do("wait 0.1");
			Assert.Equal("2.20M", Game.Text("AttemptOne"));
			// 2.20M sits eight bar steps above the first-round start, so the bar must be 8 × 0.3 =
			// 2.4 units above the height read before leaving.
			Assert.Equal(y + 8 * 0.3f, GameObject.FindGameObjectWithTag("highjumpOver").transform.parent.position.y, 3);
		}
	}

	[Fact]
	public void ACleanJumpReportsTheBarHeight()
	{
		using (Game g = new Game())
		{
			g.Goto("highjump");
			// Raising the bar once gives 1.85M, the height the clean jump must then report.
			g.Do("click EventListener HighJumpLift true");
			HighJump(g);
			Assert.Contains("CLEARED HEIGHT!!", g.Lines);
			Assert.Equal("1.85M", Game.Text("AttemptOne"));
			Assert.Equal(Game.Green, Game.Colour("AttemptOne"));
		}
	}

	[Fact]
	public void AKnockedBarIsAMiss()
	{
		using (Game g = new Game())
		{
			g.Goto("highjump");
			// Breaking the bar's joint before the jump leaves it knocked, so the jump scores 0.00M
			// in red.
			g.Do("click Bar OnJointBreak 1000");
			HighJump(g);
			Assert.Equal("0.00M", Game.Text("AttemptOne"));
			Assert.Equal(Game.Red, Game.Colour("AttemptOne"));
		}
	}

	[Fact]
	public void TheBodyHittingTheBarKnocksIt()
	{
		using (Game g = new Game())
		{
			g.Goto("highjump");
			g.Do("state Running");
			// A run-up of five steps 0.3 apart and only 0.3 seconds of rise before the fall keep
			// the body low enough to meet the bar. This logs the clearance line and then the miss.
			g.RunUp(4.5f, 0f, 5, 0.3f);
			g.Do("press", "state HighJumpTO", "wait 0.3", "anim HighJumpFall 0", "state HighJumpComplete", "wait 3", "release");
			Assert.Contains("cleared heiiighhtt", g.Lines);
			Assert.Contains("missed HEIGHT!!", g.Lines);
		}
	}

	[Fact]
	public void RunningIntoTheMatIsAMiss()
	{
		using (Game g = new Game())
		{
			g.Goto("highjump");
			g.Do("state Running");
			// A longer run-up with no press carries the athlete into the mat, which logs hitmatt
			// and zeros the attempt.
			g.RunUp(8f, 0f, 40, 0.06f);
			Assert.Contains("hitmatt", g.Lines);
			Assert.Equal("0.00M", Game.Text("AttemptOne"));
		}
	}
}
