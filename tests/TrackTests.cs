/*
 * Runs the 100m and 110m hurdles through taps, presses and waits, and checks the countdown, the
 * race time and score, records, false starts, game over and hurdle objects. ToGo waits for the GO
 * line, and Race finishes a race at a given tap interval. Shorter intervals give faster times.
 * JumpProbe is attached to a rival to count the animator frames in which it jumps. Records pass
 * between runs through a prefs file saved by one Game and loaded by the next.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrackTests
{
	static void ToGo(Game g)
	{
		// Polls in 0.02-second steps until GO is logged and gives up after 400 steps, about eight
		// seconds.
		for (int i = 0; i < 400 && !g.Lines.Contains("StartRace: GO"); i++) g.Do("wait 0.02");
	}

	[Fact]
	public void FromTheMenuARaceRunsToAQualifyingTimeThatScoresAndMovesOn()
	{
		using (Game g = new Game(tutorials: true))
		{
			// With tutorials on, a restart shows MainTutorial and pauses time at 0, so the three
			// seconds that follow must not start the countdown.
			g.Do("click EventCreator restartGame", "wait 0.5");
			Assert.True(Game.Find("MainTutorial").activeSelf);
			Assert.Equal(0f, Time.timeScale);
			g.Do("wait 3");
			Assert.DoesNotContain("StartRace: ON YOUR MARK", g.Lines);
			// Dismissing the tutorial for 100m lets the countdown run, and its three lines must be
			// logged in order.
			g.Do("click Tutorials nevershow 100m");
			ToGo(g);
			int mark = g.Lines.IndexOf("StartRace: ON YOUR MARK"), set = g.Lines.IndexOf("StartRace: SET");
			Assert.True(mark >= 0 && mark < set && set < g.Lines.IndexOf("StartRace: GO"));
			float startZ = eventListener.myPlayer.transform.position.z, cameraZ = Camera.main.transform.position.z;
			g.Taps(20, 0.06f);
			Assert.True(Game.Find("Meter").transform.localScale.x > 0.2f);
			Assert.True(eventListener.myPlayer.transform.position.z < startZ - 1f);
			// The camera must move along z by exactly the player's distance, to three decimals.
			Assert.Equal(eventListener.myPlayer.transform.position.z - startZ, Camera.main.transform.position.z - cameraZ, 3);
			Assert.True(Game.Find("CrowdNoise").GetComponent<AudioSource>().volume > 0.9f);
			Assert.NotEqual("0.0", Game.Text("RaceTime"));
			g.Race(0.06f);
			float time = finishline.raceTime;
			Assert.InRange(time, 5f, 14.99f);
			Assert.Equal(time.ToString("f2") + "s", Game.Text("AttemptOne"));
			Assert.Equal(Game.Green, Game.Colour("AttemptOne"));
			// The score scales as 14 / time × 2000 in seven digits. A time of 10 gives 2800, shown
			// as "P1 0002800".
			Assert.Equal("P1 " + (14f / time * 2000f).ToString("0000000"), Game.Text("Score"));
			g.Do("wait 2.5");
			// 2.5 seconds after the finish another event has been loaded.
			Assert.NotEqual("100m", eventListener.mEvent);
		}
	}

	[Fact]
	public void ATimeOverTheMarkEndsTheEventThroughTheGameOverScreen()
	{
		using (Game g = new Game())
		{
			g.Goto("100m");
			// Taps 0.25 seconds apart give a time of at least 15, over the mark, which sets
			// gameOver and shows the GameOverScreen.
			g.Race(0.25f);
			Assert.True(finishline.raceTime >= 15f);
			Assert.True(gameOverScript.gameOver);
			Assert.True(Game.Find("GameOverScreen").activeSelf);
		}
	}

	[Fact]
	public void TheFirstFalseStartRestartsTheRaceAndTheSecondEndsTheEvent()
	{
		using (Game g = new Game())
		{
			g.Goto("100m");
			// A tap at 0.5 seconds comes before GO, so it is a false start and the first attempt
			// turns red.
			g.Do("wait 0.5", "tap");
			Assert.Contains("StartRace: FALSE START", g.Lines);
			Assert.Equal(Game.Red, Game.Colour("AttemptOne"));
			// The log is cleared so that ToGo waits for the GO of the restarted race, not an
			// earlier one.
			g.Lines.Clear();
			g.Do("wait 2.1");
			Assert.Equal("100m", eventListener.mEvent);
			Assert.False(gameOverScript.gameOver);
			ToGo(g);
			Assert.Contains("StartRace: GO", g.Lines);
			g.Goto("100m");
			// Two false starts in one entry mark the second attempt red and end the event.
			g.Do("wait 0.5", "tap", "wait 2.1", "tap", "wait 2.1");
			Assert.Equal(Game.Red, Game.Colour("AttemptTwo"));
			Assert.True(gameOverScript.gameOver);
		}
	}

	[Fact]
	public void ARecordTimeIsSavedAsBestAndRecordAndShownOnTheNextStart()
	{
		string prefs = System.IO.Path.GetTempFileName();
		using (Game g = new Game())
		{
			g.Goto("100m");
			// Taps 0.02 seconds apart must beat 9.58, and the time is saved as both the record and
			// the personal best.
			g.Race(0.02f);
			Assert.True(finishline.raceTime < 9.58f);
			Assert.Equal(finishline.raceTime, PlayerPrefs.GetFloat("100mWR"));
			Assert.Equal(finishline.raceTime, PlayerPrefs.GetFloat("100mPR"));
			Engine.SavePrefs(prefs);
		}
		// The record is read after the first Game closes and formatted with the invariant culture
		// as f2 plus s, so 9.41 becomes "9.41s".
		string record = PlayerPrefs.GetFloat("100mWR").ToString("f2", CultureInfo.InvariantCulture) + "s";
		using (Game g = new Game(() => Engine.LoadPrefs(prefs)))
		{
			g.Goto("100m");
			Assert.Equal(record, Game.Text("Record"));
			Assert.Equal(record, Game.Text("PersonalBest"));
		}
	}

	[Fact]
	public void ASlowerTimeKeepsTheFasterSavedRecordAndBest()
	{
		// Both saved times start at 5, faster than any time this race can reach.
		using (Game g = new Game(() => { PlayerPrefs.SetFloat("100mWR", 5f); PlayerPrefs.SetFloat("100mPR", 5f); }))
		{
			g.Goto("100m");
			g.Race(0.04f);
			Assert.InRange(finishline.raceTime, 5.01f, 9.57f);
			Assert.Equal(5f, PlayerPrefs.GetFloat("100mWR"));
			Assert.Equal(5f, PlayerPrefs.GetFloat("100mPR"));
			Assert.Equal("5.00s", Game.Text("PersonalBest"));
		}
	}

	/// <summary>
	/// Counts every LateUpdate in which Jump_b is true, so jumps is a count of frames with the flag
	/// set, not of separate jumps.
	/// </summary>
	class JumpProbe : MonoBehaviour
	{
		public int jumps;
		void LateUpdate() { if (GetComponent<Animator>().GetBool("Jump_b")) jumps++; }
	}

	[Fact]
	public void InTheHurdlesTheRunnerJumpsAndRivalsRunAndJumpTheirHurdles()
	{
		using (Game g = new Game())
		{
			g.Goto("110m");
			Assert.Equal(3, GameObject.FindGameObjectsWithTag("CPU").Length);
			Assert.Equal(4, GameObject.FindGameObjectsWithTag("Hurdles").Length);
			JumpProbe rival = GameObject.FindGameObjectsWithTag("CPU")[0].AddComponent<JumpProbe>();
			ToGo(g);
			g.Do("press");
			Assert.True(eventListener.myPlayer.GetComponent<Animator>().GetBool("Jump_b"));
			// Setting jumpHeight to 18.2 before entering RunningJump must put the player's y at
			// 18.2.
			g.Do("release", "float jumpHeight 18.2", "state RunningJump", "wait 0.1");
			Assert.Equal(18.2f, eventListener.myPlayer.transform.position.y, 3);
			g.Do("wait 14");
			// After 14 more seconds the rival's probe must have counted 10.
			Assert.Equal(10, rival.jumps);
		}
	}

	[Fact]
	public void EnteringTheHurdlesAgainKeepsOneSetOfHurdles()
	{
		using (Game g = new Game())
		{
			g.Goto("110m");
			// A false start and its 2.2-second restart rebuild the race, and exactly four hurdles
			// must remain.
			g.Do("wait 0.5", "tap", "wait 2.2");
			Assert.Equal(4, GameObject.FindGameObjectsWithTag("Hurdles").Length);
			g.Race(0.25f);
			Assert.True(gameOverScript.gameOver);
			// Continuing with gems re-enters the event, which must still leave only four hurdles.
			g.Do("click GameOver continueWithGems", "wait 0.1");
			Assert.Equal(4, GameObject.FindGameObjectsWithTag("Hurdles").Length);
		}
	}
}
