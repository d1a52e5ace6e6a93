/*
 * Xunit tests of the game's Google Play features, run through the Game helper: signing in and out
 * with the GameCenter button, signing in again on the next start from saved PlayerPrefs,
 * leaderboard rows and submitted scores, and achievements. Each test signs in by clicking
 * ConncetButtonPress, and some of them search the output lines collected in Game.Lines for
 * leaderboard and achievement messages.
 */
using System;
using UnityEngine;
using Xunit;

public class GooglePlayTests
{
	[Fact]
	public void TheButtonSignsInAndOutAndASignedInPlayerIsSignedInAgainOnTheNextStart()
	{
		// A temporary file carries PlayerPrefs from the first Game to the second.
		string prefs = System.IO.Path.GetTempFileName();
		using (Game g = new Game())
		{
			Assert.Equal("SIGN IN", Game.Text("GPSignInLabel"));
			g.Do("click GameCenter ConncetButtonPress");
			Assert.Equal("SIGN OUT", Game.Text("GPSignInLabel"));
			Assert.Equal(1, PlayerPrefs.GetInt("AndroidGP"));
			// The prefs are saved while signed in, so the file holds AndroidGP as 1, and the
			// sign-out that follows is not saved.
			Engine.SavePrefs(prefs);
			g.Do("click GameCenter ConncetButtonPress");
			Assert.Equal("SIGN IN", Game.Text("GPSignInLabel"));
		}
		// The before action loads the saved prefs while the host starts, after the first-time
		// tutorial flags have been set.
		using (Game g = new Game(() => Engine.LoadPrefs(prefs)))
		{
			Assert.Equal(GPConnectionState.STATE_DISCONNECTED, GooglePlayConnection.State);
			// Signing in again is not immediate: the state is still disconnected after the 0.1 s
			// wait in Game's constructor, and it is connected 2.5 s later.
			g.Do("wait 2.5");
			Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
			Assert.Equal("SIGN OUT", Game.Text("GPSignInLabel"));
		}
	}

	[Fact]
	public void ANewBestGoesToItsBoardAndShowsFirstOnTheOnlinePanel()
	{
		using (Game g = new Game())
		{
			g.Do("click GameCenter ConncetButtonPress");
			g.Goto("longjump");
			g.Do("state Running");
			// There are 50 taps, each followed by a move of 0, 0 and −29/50 = −0.58 over 0.06 s,
			// so the run-up covers 29 units along −z in 3 s.
			g.RunUp(0f, -29f, 50, 0.06f);
			g.Do("press", "wait 0.5", "release", "wait 3");
			string jump = Game.Text("AttemptOne");
			Assert.Equal("1. Player", Game.Text("Row1"));
			Assert.Equal(jump, Game.Text("Row1Score"));
			Assert.Equal("1. Player", Game.Text("OwnRow"));
			g.Do("click GameCenter loadLeaderBoards");
			float metres = Game.Metres("AttemptOne");
			string board = g.Lines.Find(l => l.StartsWith("Leaderboard leaderboard_long_jump: 1. Player "));
			// The board holds the jump in hundredths of a metre, to within one, so for example
			// 7.25M must give a value from 724 to 726.
			Assert.InRange(long.Parse(board.Substring(board.LastIndexOf(' ') + 1)), metres * 100 - 1, metres * 100 + 1);
		}
	}

	[Fact]
	public void ReloadedBoardsShowTheTopThreeAndTheOwnRank()
	{
		// As the host starts, 1233 players named P1 to P1233 submit 9001 to 10233 to
		// leaderboard_100m, and then the player with no PLAYER_NAME set submits 15500.
		Action others = () => {
			for (int i = 1; i <= 1233; i++)
			{
				Environment.SetEnvironmentVariable("PLAYER_NAME", "P" + i);
				GooglePlayConnection.Instance.Connect();
				GooglePlayManager.Instance.SubmitScoreById("leaderboard_100m", 9000 + i);
				GooglePlayConnection.Instance.Disconnect();
			}
			Environment.SetEnvironmentVariable("PLAYER_NAME", null);
			GooglePlayConnection.Instance.Connect();
			GooglePlayManager.Instance.SubmitScoreById("leaderboard_100m", 15500);
			GooglePlayConnection.Instance.Disconnect();
		};
		using (Game g = new Game(others))
		{
			g.Do("click GameCenter ConncetButtonPress");
			g.Goto("100m");
			// The lowest value ranks first, and P1's 9001 is shown as 9.00s.
			Assert.Equal("1. P1", Game.Text("Row1"));
			Assert.Equal("9.00s", Game.Text("Row1Score"));
			Assert.Equal("3. P3", Game.Text("Row3"));
			// With 1233 lower scores ahead of it, the own rank is 1234, which is shown as 1.2K,
			// and 15500 is shown as 15.50s.
			Assert.Equal("1.2K. Player", Game.Text("OwnRow"));
			Assert.Equal("15.50s", Game.Text("OwnRowScore"));
		}
	}

	[Fact]
	public void ARecordUnlocksItsAchievement()
	{
		using (Game g = new Game())
		{
			g.Do("click GameCenter ConncetButtonPress");
			g.Goto("100m");
			// Tapping every 0.02 s makes the run fast enough for the sprint record, and the unlock
			// can be seen only in the output lines.
			g.Race(0.02f);
			Assert.Contains("Achievement unlocked: ACHIEVEMENT_ID_SPRINT_WR", g.Lines);
		}
	}
}
