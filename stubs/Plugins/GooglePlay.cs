// Stand-in for the Google Play games plugin. Sign-in is of a local player whose name is the
// PLAYER_NAME setting (default "Player"). Leaderboards live in memory: each player's best score per
// board, ranked by the board's order from the game's Resources/leaderboards.json (larger is better
// unless a board says SMALLER_IS_BETTER). Achievements are recorded; the service's own leaderboard
// screen prints the boards.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public enum GPBoardTimeSpan { ALL_TIME }

public enum GPCollectionType { GLOBAL }

public class GooglePlayResult
{
	public bool IsSucceeded { get; internal set; }
}

public class GP_LeaderboardResult : GooglePlayResult { }

public class GooglePlayerTemplate
{
	internal string playerId { get; set; }
	public string name { get; internal set; }
}

public class GPScore
{
	public long LongScore { get; internal set; }
	public int Rank { get; internal set; }
	public string PlayerId { get; internal set; }
}

public class GPLeaderBoard
{
	readonly List<GPScore> ranked = new List<GPScore>();
	readonly string current;

	internal GPLeaderBoard(Dictionary<string, long> best, bool smallerIsBetter, string currentPlayer)
	{
		current = currentPlayer;
		foreach (KeyValuePair<string, long> pair in best)
			ranked.Add(new GPScore { PlayerId = pair.Key, LongScore = pair.Value });
		ranked.Sort((a, b) => smallerIsBetter ? a.LongScore.CompareTo(b.LongScore) : b.LongScore.CompareTo(a.LongScore));
		for (int i = 0; i < ranked.Count; i++)
			ranked[i].Rank = i > 0 && ranked[i].LongScore == ranked[i - 1].LongScore ? ranked[i - 1].Rank : i + 1;
	}

	public GPScore GetScore(int rank, GPBoardTimeSpan span, GPCollectionType collection)
	{
		// span and collection are ignored: all stored scores form a single list.
		return rank >= 1 && rank <= ranked.Count ? ranked[rank - 1] : null;
	}

	public GPScore GetCurrentPlayerScore(GPBoardTimeSpan span, GPCollectionType collection)
	{
		return ranked.Find(s => s.PlayerId == current);
	}
}

public class GooglePlayConnection
{
	public static event Action ActionPlayerConnected;
	public static event Action ActionPlayerDisconnected;

	public static GooglePlayConnection Instance { get; } = new GooglePlayConnection();
	public static GPConnectionState State { get; private set; } = GPConnectionState.STATE_DISCONNECTED;

	internal static string PlayerName
	{
		get { return Environment.GetEnvironmentVariable("PLAYER_NAME") ?? "Player"; }
	}

	public void Connect()
	{
		// Sign-in happens at once, with no account or network, and never fails, unlike the real
		// Google Play service.
		GooglePlayManager.Instance.SignIn(PlayerName);
		State = GPConnectionState.STATE_CONNECTED;
		if (ActionPlayerConnected != null) ActionPlayerConnected();
	}

	public void Disconnect()
	{
		State = GPConnectionState.STATE_DISCONNECTED;
		if (ActionPlayerDisconnected != null) ActionPlayerDisconnected();
	}
}

public class GooglePlayManager
{
	static GooglePlayManager instance;
	readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();
	readonly Dictionary<string, GooglePlayerTemplate> players = new Dictionary<string, GooglePlayerTemplate>();
	readonly HashSet<string> loaded = new HashSet<string>();
	readonly HashSet<string> smallerIsBetter = new HashSet<string>();
	readonly List<string> achievements = new List<string>();

	public static event Action<GP_LeaderboardResult> ActionScoresListLoaded;
	public static event Action<GP_LeaderboardResult> ActionScoreSubmited;
	public static event Action<GooglePlayResult> ActionAchievementsLoaded;
	public static event Action<GooglePlayResult> ActionLeaderboardsLoaded;

	public static GooglePlayManager Instance
	{
		get
		{
			if (instance == null) instance = new GooglePlayManager();
			return instance;
		}
	}

	GooglePlayManager()
	{
		JsonData order = JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "leaderboards.json")));
		foreach (string id in order.Keys)
			if ((string)order[id] == "SMALLER_IS_BETTER") smallerIsBetter.Add(id);
	}

	public GooglePlayerTemplate player { get; private set; }

	static bool Connected { get { return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED; } }

	internal void SignIn(string name)
	{
		if (!players.ContainsKey(name)) players[name] = new GooglePlayerTemplate { playerId = name, name = name };
		player = players[name];
	}

	public void SubmitScoreById(string leaderboardId, long score)
	{
		if (Connected)
		{
			if (!boards.ContainsKey(leaderboardId)) boards[leaderboardId] = new Dictionary<string, long>();
			Dictionary<string, long> best = boards[leaderboardId];
			long old;
			bool better = !best.TryGetValue(player.playerId, out old) || (smallerIsBetter.Contains(leaderboardId) ? score < old : score > old);
			if (better) best[player.playerId] = score;
		}
		if (ActionScoreSubmited != null) ActionScoreSubmited(new GP_LeaderboardResult { IsSucceeded = Connected });
	}

	public void UnlockAchievementById(string achievementId)
	{
		if (!Connected || achievements.Contains(achievementId)) return;
		achievements.Add(achievementId);
		Debug.Log("Achievement unlocked: " + achievementId);
	}

	public void LoadLeaderBoards()
	{
		if (ActionLeaderboardsLoaded != null) ActionLeaderboardsLoaded(new GooglePlayResult { IsSucceeded = Connected });
	}

	public void LoadTopScores(string leaderboardId, GPBoardTimeSpan span, GPCollectionType collection, int maxResults)
	{
		// span, collection and maxResults are ignored, so a later GetLeaderBoard ranks every
		// stored score; the real call returns at most maxResults.
		if (Connected) loaded.Add(leaderboardId);
		if (ActionScoresListLoaded != null) ActionScoresListLoaded(new GP_LeaderboardResult { IsSucceeded = Connected });
	}

	public GPLeaderBoard GetLeaderBoard(string leaderboardId)
	{
		if (!loaded.Contains(leaderboardId)) return null;
		Dictionary<string, long> best;
		boards.TryGetValue(leaderboardId, out best);
		return new GPLeaderBoard(best ?? new Dictionary<string, long>(), smallerIsBetter.Contains(leaderboardId), player.playerId);
	}

	public GooglePlayerTemplate GetPlayerById(string playerId)
	{
		GooglePlayerTemplate found;
		return players.TryGetValue(playerId, out found) ? found : null;
	}

	public void ShowLeaderBoardsUI()
	{
		foreach (KeyValuePair<string, Dictionary<string, long>> board in boards)
		{
			GPLeaderBoard ranked = new GPLeaderBoard(board.Value, smallerIsBetter.Contains(board.Key), null);
			string line = "Leaderboard " + board.Key + ":";
			for (int i = 1; ranked.GetScore(i, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL) != null; i++)
			{
				GPScore s = ranked.GetScore(i, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
				line += " " + s.Rank + ". " + players[s.PlayerId].name + " " + s.LongScore;
			}
			Debug.Log(line);
		}
	}
}
