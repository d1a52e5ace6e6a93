/*
 * Plays the shot put, discus, hammer and javelin through scripted taps, animation events and
 * presses, then checks distances, colours, scores and the next event. Shot put and discus share
 * the Put helper. Taps fill the countdown, a slow-motion animation event opens the angle choice, a
 * press and release set the angle, and the throw animation event releases the implement. Hammer
 * and javelin use states, turn events, a hand step and run-ups instead.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ThrowTests
{
	// Taps through the five-second countdown, picks an angle and releases the implement.
	static void Put(Game g, string ev, float every)
	{
		// The tap count covers 5.3 seconds: every 0.3 gives (int)17.67 = 17 taps, and every 0.06
		// gives 88.
		g.Taps((int)(5.3f / every), every);
		g.Do("anim " + (ev == "shotput" ? "shotSlow" : "discSlow") + " 0", "wait 0.4");
		g.Do("press", "wait 0.5", "release", "anim " + ev + "Event 0", "wait 4");
	}

	[Fact]
	public void TheShotPutTakesThreeAttemptsAndQualifiesOnTheBest()
	{
		using (Game g = new Game())
		{
			g.Goto("shotput");
			g.Taps(89, 0.06f);
			Assert.Equal(eventListener.myPlayer.transform.position.x, Game.Find("Arrow").transform.position.x);
			foreach (string count in new[] { "5", "4", "3", "2", "1", "POWER LOCK" }) Assert.Contains("StartRace: " + count, g.Lines);
			g.Do("tap");
			// The extra tap after the countdown must leave playerSpeed above 14.34.
			Assert.True(eventListener.playerSpeed > 14.34f);
			g.Do("anim shotSlow 0", "wait 0.4");
			// The slow-motion event drops timeScale below 0.5 while the angle is chosen, and the
			// throw event must restore it to exactly 1.
			Assert.True(Time.timeScale < 0.5f);
			g.Do("press", "wait 0.5", "release");
			// DegreesText shows the arrow's z angle rounded to whole degrees with a degree sign.
			Assert.Equal(EventCreator.myArrowDirect.localEulerAngles.z.ToString("f0") + "°", Game.Text("DegreesText"));
			g.Do("anim shotputEvent 0");
			Assert.Equal(1f, Time.timeScale);
			g.Do("wait 4");
			float best = Game.Metres("AttemptOne");
			Assert.True(best > 17f);
			Assert.Equal(Game.Green, Game.Colour("AttemptOne"));
			Assert.Single(GameObject.FindGameObjectsWithTag("implementHit"));
			g.Do("wait 2");
			// Taps 0.3 seconds apart build less speed, so this attempt lands short of 17 and is
			// red.
			Put(g, "shotput", 0.3f);
			Assert.True(Game.Metres("AttemptTwo") < 17f);
			Assert.Equal(Game.Red, Game.Colour("AttemptTwo"));
			g.Do("wait 2");
			Put(g, "shotput", 0.3f);
			// The score uses the best of three attempts, scaled as best / 17 × 2000 in seven
			// digits. A best of 18.7 gives 2200, shown as "P1 0002200".
			Assert.Equal("P1 " + (best / 17f * 2000f).ToString("0000000"), Game.Text("Score"));
			Assert.Equal(best, PlayerPrefs.GetFloat("shotputPR"), 2);
			g.Do("wait 2.1");
			// 2.1 seconds after the third attempt the javelin is the current event.
			Assert.Equal("javelin", eventListener.mEvent);
		}
	}

	[Fact]
	public void AGoodDiscusThrowReachesTheMark()
	{
		using (Game g = new Game())
		{
			g.Goto("discus");
			float cameraZ = Camera.main.transform.position.z;
			Put(g, "discus", 0.06f);
			// The camera must follow the discus more than 40 units toward negative z.
			Assert.True(Camera.main.transform.position.z < cameraZ - 40f);
			Assert.True(Game.Metres("AttemptOne") > 50f);
			Assert.Equal(Game.Green, Game.Colour("AttemptOne"));
		}
	}

	[Fact]
	public void TheHammerSpunUpAndReleasedInItsWindowReachesTheMark()
	{
		using (Game g = new Game())
		{
			g.Goto("hammer");
			g.Do("state Ham");
			// Eight completed turns alone do not allow the throw; the hand step with 0 0 -90 opens
			// the release window.
			for (int i = 0; i < 8; i++) g.Do("anim HammerTurnEnd 0", "wait 0.3");
			Assert.False(AnimAthleteFunc.canThrowHammer);
			g.Do("hand 0 0 -90", "wait 0.1");
			Assert.True(AnimAthleteFunc.canThrowHammer);
			g.Do("press", "wait 0.5", "release", "wait 5");
			Assert.True(Game.Metres("AttemptOne") > 65f);
			Assert.Equal(Game.Green, Game.Colour("AttemptOne"));
		}
	}

	[Fact]
	public void TheEleventhHammerTurnDropsTheHammer()
	{
		using (Game g = new Game())
		{
			g.Goto("hammer");
			g.Do("state Ham");
			// Eleven turns, three more than the throwing test, drop the hammer, so the attempt
			// measures under a metre and is red.
			for (int i = 0; i < 11; i++) g.Do("anim HammerTurnEnd 0", "wait 0.3");
			g.Do("wait 2");
			Assert.True(Game.Metres("AttemptOne") < 1f);
			Assert.Equal(Game.Red, Game.Colour("AttemptOne"));
		}
	}

	[Fact]
	public void TheJavelinIsThrownOnlyPastTheMarkOnTheRunway()
	{
		using (Game g = new Game())
		{
			g.Goto("javelin");
			g.Do("state Running");
			Assert.False(Game.Find("ActionOne").GetComponent<Image>().raycastTarget);
			g.RunUp(0f, -17.5f, 36, 0.05f);
			Assert.True(Game.Find("ActionOne").GetComponent<Image>().raycastTarget);
			g.Do("press", "wait 0.1");
			// A press before the mark leaves the arrow angle at 0, so no throw has begun. The
			// run-up then continues 2.5 further before the real throw.
			Assert.Equal(0f, EventCreator.myArrowDirect.localEulerAngles.z);
			g.Do("release");
			g.RunUp(0f, -2.5f, 6, 0.05f);
			g.Do("press", "wait 0.5", "release", "wait 5");
			Assert.True(Game.Metres("AttemptOne") > 65f);
		}
	}

	[Fact]
	public void RunningOverTheJavelinFoulLineCountsNothing()
	{
		using (Game g = new Game())
		{
			g.Goto("javelin");
			g.Do("state Running");
			// Running on to -27 with no press crosses the foul line, which logs the javelin
			// collision and zeros the attempt in red.
			g.RunUp(0f, -27f, 40, 0.06f);
			Assert.Equal("0.00M", Game.Text("AttemptOne"));
			Assert.Equal(Game.Red, Game.Colour("AttemptOne"));
			Assert.Contains("hit jav coll", g.Lines);
		}
	}
}
