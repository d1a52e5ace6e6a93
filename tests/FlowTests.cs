/*
 * Xunit tests that play whole games through the Game helper: each test builds a fresh Game, sends
 * it clicks, taps, key presses and waits as text commands, and then checks screen texts, active
 * objects, PlayerPrefs and the game's static fields. Continuing after a failed event, ending a
 * game, rounds, practice, the high score, tutorials and the tuning fields are covered.
 */
using UnityEngine;
using Xunit;

public class FlowTests
{
	// A 100m run too slowly for the mark ends the event.
	static void FailTheSprint(Game g)
	{
		// Race waits for the start flag and then taps once every 0.25 s until the flag clears, so
		// the whole run goes at this slow pace.
		g.Race(0.25f);
		Assert.True(gameOverScript.gameOver);
	}

	[Fact]
	public void AFailedEventIsContinuedForOneGemThenTwo()
	{
		using (Game g = new Game())
		{
			g.Goto("100m");
			FailTheSprint(g);
			Assert.True(Game.Find("GameOverScreen").activeSelf);
			Assert.Equal("1 GEM", Game.Text("GemCost"));
			Assert.Equal("7777777", Game.Text("Gems"));
			g.Do("click GameOver continueWithGems");
			// One gem is spent: 7777777 − 1 = 7777776.
			Assert.Equal(7777776, PlayerPrefs.GetInt("gems"));
			Assert.False(Game.Find("GameOverScreen").activeSelf);
			// The continue restarts the same event with its attempt slot cleared.
			Assert.Equal("0.00s", Game.Text("AttemptOne"));
			Assert.Equal("100m", eventListener.mEvent);
			FailTheSprint(g);
			Assert.Equal("2 GEMS", Game.Text("GemCost"));
			g.Do("click GameOver continueWithGems");
			// The second continue costs two gems: 7777776 − 2 = 7777774.
			Assert.Equal(7777774, PlayerPrefs.GetInt("gems"));
		}
	}

	[Fact]
	public void WithTooFewGemsAContinueIsRefused()
	{
		using (Game g = new Game())
		{
			// This is set before Goto, so the failed sprint finds no gems to spend.
			PlayerPrefs.SetInt("gems", 0);
			g.Goto("100m");
			FailTheSprint(g);
			g.Do("click GameOver continueWithGems");
			// The refused click leaves the game-over state, its screen and the gem count as they
			// were.
			Assert.True(gameOverScript.gameOver);
			Assert.True(Game.Find("GameOverScreen").activeSelf);
			Assert.Equal(0, PlayerPrefs.GetInt("gems"));
		}
	}

	[Fact]
	public void EndingSubmitsTheFinalScoreAndGoesBackToTheMenu()
	{
		using (Game g = new Game())
		{
			// The player signs in before the run, because the score submitted on ending is read
			// back from the high-score board at the end of this test.
			g.Do("click GameCenter ConncetButtonPress");
			g.Goto("100m");
			FailTheSprint(g);
			// The score is read before endGame and truncated to an int, and the board's top score
			// must equal that value.
			long final = (int)EventCreator.currentGameScore;
			g.Do("click GameOver endGame", "wait 0.1");
			Assert.Equal("mainmenu", eventListener.mEvent);
			Assert.True(Game.Find("RestartPause").activeSelf);
			Assert.False(gameOverScript.gameOver);
			// This loads the four top all-time global scores, and the first of them must be this
			// game's final score.
			GooglePlayManager.Instance.LoadTopScores("LEADERBOARD_ID_HIGHSCORE", GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL, 4);
			GPScore top = GooglePlayManager.Instance.GetLeaderBoard("LEADERBOARD_ID_HIGHSCORE").GetScore(1, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
			Assert.Equal(final, top.LongScore);
		}
	}

	[Fact]
	public void AGameStartsAtTheSecondLevelAndAfterTheLastOneTheNextRoundRaisesTheMarks()
	{
		using (Game g = new Game())
		{
			// A restart opens on 100m with a qualifying mark of 15.00s.
			g.Do("click EventCreator restartGame", "wait 0.1");
			Assert.Equal("100m", eventListener.mEvent);
			Assert.Equal("15.00s", Game.Text("Qualify"));
			g.Goto("discus");
			// From discus the right arrow wraps round to 100m and raises masterLevel to 1, which
			// is shown as ROUND 2, with the mark cut from 15.00s to 12.00s.
			g.Do("key RightArrow");
			Assert.Equal("100m", eventListener.mEvent);
			Assert.Equal(1, EventCreator.masterLevel);
			Assert.Equal("ROUND 2", Game.Text("Round1"));
			Assert.True(Game.Find("RoundBanner").activeSelf);
			Assert.Equal("12.00s", Game.Text("Qualify"));
			// The round banner is hidden again within 3.1 s.
			g.Do("wait 3.1");
			Assert.False(Game.Find("RoundBanner").activeSelf);
		}
	}

	[Fact]
	public void PracticeRepeatsOneEventWithNoMarkScoreOrRecord()
	{
		using (Game g = new Game())
		{
			g.Do("click EventCreator practiceGame 100m", "wait 0.1");
			Assert.Equal("15.00s", Game.Text("Qualify"));
			g.Do("click EventCreator practiceGame shotput", "wait 0.1");
			Assert.Equal("0.00m", Game.Text("Qualify"));
			// Sixty taps 0.1 s apart make a 6 s run-up before the throw is pressed for 0.4 s and
			// then released.
			g.Taps(60, 0.1f);
			g.Do("press", "wait 0.4", "release", "anim shotputEvent 0", "wait 4");
			Assert.EndsWith("M", Game.Text("AttemptOne"));
			Assert.NotEqual("0.00M", Game.Text("AttemptOne"));
			// Two seconds later, practice is still on shotput, the score is still all zeros and no
			// shotputPR key has been written.
			g.Do("wait 2");
			Assert.Equal("shotput", eventListener.mEvent);
			Assert.Equal("P1 0000000", Game.Text("Score"));
			Assert.False(PlayerPrefs.HasKey("shotputPR"));
		}
	}

	[Fact]
	public void TheHighScoreOutlastsTheGame()
	{
		using (Game g = new Game())
		{
			g.Goto("100m");
			g.Race(0.05f);
			// Substring(3) drops the "P1 " prefix and leaves the seven digits, so for example "P1
			// 0001234" gives "0001234".
			string score = Game.Text("Score").Substring(3);
			Assert.Equal(7, score.Length);
			Assert.Equal("HI " + score, Game.Text("HighScore"));
			// A restart zeroes the score but keeps the high score text.
			g.Do("click EventCreator restartGame");
			Assert.Equal("P1 0000000", Game.Text("Score"));
			Assert.Equal("HI " + score, Game.Text("HighScore"));
		}
	}

	[Fact]
	public void AFirstTimeTutorialPausesTheGameUntilItIsDismissed()
	{
		// With tutorials set to true, Game does not mark each event's first-time tutorial as seen,
		// so every tutorial can still show.
		using (Game g = new Game(tutorials: true))
		{
			g.Do("click EventCreator restartGame");
			Assert.True(Game.Find("MainTutorial").activeSelf);
			// The main tutorial holds Time.timeScale at 0 until nevershow dismisses it.
			Assert.Equal(0f, Time.timeScale);
			g.Do("click Tutorials nevershow 100m");
			Assert.Equal(1f, Time.timeScale);
			g.Do("click Tutorials pauseShow");
			Assert.True(Game.Find("SprintTutorial").activeSelf);
			g.Do("click EventCreator practiceGame javelin");
			Assert.False(Game.Find("JavelinTutorial").activeSelf);
			// A new game that has moved on by one event pauses again for that event's tutorial.
			g.Do("click EventCreator mainMenu", "click EventCreator restartGame", "key RightArrow");
			Assert.Equal(0f, Time.timeScale);
			// After resetTutorial stores mainFTU as 0, dismissing only the current event's
			// tutorial still leaves the next restart paused.
			g.Do("click Tutorials resetTutorial");
			Assert.Equal(0, PlayerPrefs.GetInt("mainFTU"));
			g.Do("click Tutorials nevershow " + eventListener.mEvent, "click EventCreator restartGame");
			Assert.Equal(0f, Time.timeScale);
		}
	}

	[Fact]
	public void TheTuningFieldsStoreWhatTheyParse()
	{
		using (Game g = new Game())
		{
			g.Do("click EventCreator setActionSpeed 0.6", "click EventCreator setHammerDiff 20", "click EventListener adjustDifficulty 5", "click EventCreator runSpeed fast");
			Assert.Equal(0.6f, PlayerPrefs.GetFloat("ActionSpeed"));
			// setActionSpeed sets the live eventCreator.actionSpeed as well as the pref.
			Assert.Equal(0.6f, g.Host.scene.eventCreator.actionSpeed);
			Assert.Equal(20f, PlayerPrefs.GetFloat("HammerDiff"));
			Assert.Equal(5f, PlayerPrefs.GetFloat("Difficulty"));
			// runSpeed was given "fast", which is not a number, and the stored RunSpeed is 0.
			Assert.Equal(0f, PlayerPrefs.GetFloat("RunSpeed"));
		}
	}
}
