/*
 * Connects the game to Google Play Games, submits each athletics event's result to that event's
 * online leaderboard, and shows the top three plus the local player on an in-scene panel. Awake
 * hooks the service callbacks once and may auto-connect. A successful connection starts a chain:
 * OnPlayerConnected requests the leaderboard list, OnLeaderBoardsLoaded asks for top scores, and
 * OnScoresListLoaded copies them into the per-event name and score arrays. updateLeaderBoard,
 * raised by other scripts when a run ends, submits a score and patches those arrays and the panel
 * rows. currentEventFunc repaints the panel from the arrays when the selected event changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Every UI write assumes a fixed scene layout. onlineLeaderBoard needs at least four children:
/// rows 0 to 2 are ranks one to three and row 3 is the local player. Each row has its own Text plus
/// a child 0 Text for the score. GPSignInSettings needs its label Text at child index 1. Changing
/// the hierarchy order breaks these writes.
/// </summary>
public class GameCenterStart : MonoBehaviour {

	/// <summary>
	/// Static, as the service events below are. This flag keeps them from being subscribed twice;
	/// OnDestroy removes them and clears it, so the instance of a reloaded scene subscribes its own.
	/// </summary>
	public static bool IsInitialized;
	/// <summary>
	/// The same field is passed to SubmitScoreById, LoadTopScores and GetLeaderBoard, so each of
	/// the eight IDs must match the console's leaderboard ID exactly. A mismatch leaves that
	/// board's loaded field null, and its panel rows are then never filled from the service.
	/// </summary>
	private string leaderboardId_100m = "leaderboard_100m";
	private string leaderboardId_discus = "leaderboard_discus";
	private string leaderboardId_shotput = "leaderboard_shot_put";
	private string leaderboardId_hammer = "leaderboard_hammer_throw";
	private string leaderboardId_javelin = "leaderboard_javelin";
	private string leaderboardId_longjump = "leaderboard_long_jump";
	private string leaderboardId_110m = "leaderboard_110m_hurdles";
	private string leaderboardId_highjump = "leaderboard_high_jump";
	// achievements
	public static string SPRINT_WR_ACHIEVEMENT = "100mdashwr";
	public static string HURDLES_WR_ACHIEVEMENT = "100mhurdlewr";
	public static string SHOTPUT_WR_ACHIEVEMENT = "shotputwr";
	public static string DISCUS_WR_ACHIEVEMENT = "discuswr";
	public static string HAMMER_WR_ACHIEVEMENT = "hammerwr";
	public static string LONGJUMP_WR_ACHIEVEMENT = "longjumpwr";
	public static string HIGHJUMP_WR_ACHIEVEMENT = "highjumpwr";
	public static string JAVELIN_WR_ACHIEVEMENT = "javelinwr";

	/// <summary>
	/// Set by OnPlayerConnected and by a successful OnAuthFinished. Until then it is null, and C#
	/// concatenation turns "1. " + null into just "1. ", so row labels lose the name without
	/// throwing.
	/// </summary>
	private string playerName;

	/// <summary>
	/// Holds the most recent event string that currentEventFunc handled while the online panel was
	/// active.
	/// </summary>
	private string localEvent;

	/// <summary>
	/// Each names/scores pair needs at least four slots. Slots 0 to 2 hold ranks one to three, and
	/// slot 3 holds the local player. Names carry their rank prefix, as in "2. name", so the panel
	/// can show them as they are. Scores are stored in display units: seconds for the two races and
	/// metres for the field events.
	/// </summary>
	public string[] usernames_100m; 
	public float[] scores_100m;

	public string[] usernames_shotput; 
	public float[] scores_shotput;

	public string[] usernames_discus; 
	public float[] scores_discus;

	public string[] usernames_hammer; 
	public float[] scores_hammer;

	public string[] usernames_javelin; 
	public float[] scores_javelin;

	public string[] usernames_110m; 
	public float[] scores_110m;

	public string[] usernames_longjump; 
	public float[] scores_longjump;

	public string[] usernames_highjump; 
	public float[] scores_highjump;

	/// <summary>
	/// These stay null until OnScoresListLoaded fetches the boards. Both updateLeaderBoard and
	/// loadLeaderboardData test them before touching the matching arrays. A null board therefore
	/// means the arrays keep whatever values they had.
	/// </summary>
	private GPLeaderBoard loadedLeaderboard_100m;
	private GPLeaderBoard loadedLeaderboard_discus;
	private GPLeaderBoard loadedLeaderboard_shotput;
	private GPLeaderBoard loadedLeaderboard_hammer;
	private GPLeaderBoard loadedLeaderboard_javelin;
	private GPLeaderBoard loadedLeaderboard_longjump;
	private GPLeaderBoard loadedLeaderboard_110m;
	private GPLeaderBoard loadedLeaderboard_highjump;

	/// <summary>
	/// loadLeaderboardData reads scores for this collection, but loadmyLeaderboard always requests
	/// GLOBAL. Changing only this field would make the reads look up scores that were never loaded.
	/// </summary>
	private GPCollectionType displayCollection = GPCollectionType.GLOBAL;

	public GameObject localLeaderBoard;
	public GameObject onlineLeaderBoard;

	/// <summary>
	/// Set to the event key just before each setCurrentPlayerRank call. It must match that method's
	/// case labels, or the player's rank text is not written.
	/// </summary>
	private string leaderboardMode;
	private int currentPlayersHighScore;
	/// <summary>
	/// These are scratch values reused by every setCurrentPlayerRank call and not kept between
	/// events.
	/// </summary>
	private float rankConvert;
	private string rankConvertString;

	public GameObject moreGames;
	public GameObject GPSignIn;
	public GameObject GPSignInSettings;
 
	/// <summary>
	/// Sets up the sign-in button and panels on every load, but hooks the service callbacks only
	/// while no other instance holds them.
	/// </summary>
	void Awake()
	{
		// to initialize Google Play PlayGames service 
		// you should Awake ot Start once.

		// set localize
		if(string.IsNullOrEmpty(SmartLocalization_Taltaren.signin))
		{
			// Uses the localized sign-in text when it is non-empty and falls back to "SIGN IN"
			// otherwise. This runs on every Awake, so a reloaded scene starts with a sign-in label
			// even before the connection state is checked.
			GPSignInSettings.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "SIGN IN";
		}
		else
		{
			GPSignInSettings.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = SmartLocalization_Taltaren.signin;
		}

		// Starts offline by default: the local panel is shown and the online one hidden. Only a
		// successful OnAuthFinished swaps them. Until that happens, currentEventFunc returns early
		// and leaves the online rows untouched.
		GPSignInSettings.SetActive(true);
		onlineLeaderBoard.SetActive(false);
		localLeaderBoard.SetActive(true);

		// The service events are static, so a second live instance that subscribed again would
		// make every callback run twice, once per instance.
		if(!IsInitialized)
		{
			// OnScoresListLoaded reads only IsSucceeded from the result before reloading all eight
			// boards.
			GooglePlayManager.ActionScoresListLoaded += new System.Action<GP_LeaderboardResult>(OnScoresListLoaded);

			GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
			GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;

			GooglePlayManager.ActionAchievementsLoaded += OnAchievementsLoaded; // to track achievements
			// The auth callback is hooked before init is called, so a result reported during init
			// still reaches OnAuthFinished.
			GameCenterManager.OnAuthFinished += OnAuthFinished;
			GameCenterManager.init();
			//reloading already loaded game data
			if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
				// When the connection already exists, the connected event will not fire again for
				// this instance. Calling the handler directly still fetches the player name and
				// starts the leaderboard load chain.
				OnPlayerConnected();
			}
			else
			{
				if(string.IsNullOrEmpty(SmartLocalization_Taltaren.signin))
				{
					GPSignInSettings.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "SIGN IN";
				}
				else
				{
					GPSignInSettings.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = SmartLocalization_Taltaren.signin;
				}
				// The key is written to 1 by ConncetButtonPress the first time the player connects
				// by hand. Once set, later launches reconnect on their own. A missing key reads as
				// 0 and skips the automatic connect.
				if (PlayerPrefs.GetInt ("AndroidGP") > 0)
				{
					StartCoroutine(startGP());
				}
			}
			// Set only after every subscription above, so a later Awake in the same session skips
			// them all.
			IsInitialized = true;
		}

		// This is outside the once-only guard, so every instance that wakes adds its own handler
		// for event changes; OnDestroy removes it.
		EventCreator.currentEventString += new EventCreator.currenteventStringEventHandler(currentEventFunc);
	}

	/// <summary>
	/// Removes every static handler this class may have added, including the one-shot score,
	/// leaderboard-list and achievement handlers, which may still be pending. Removing a delegate
	/// that is not subscribed has no effect, so the order here does not matter. Clearing the flag
	/// lets the next scene's instance subscribe again.
	/// </summary>
	void OnDestroy()
	{
		GooglePlayManager.ActionScoresListLoaded -= OnScoresListLoaded;
		GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
		GooglePlayManager.ActionAchievementsLoaded -= OnAchievementsLoaded;
		GameCenterManager.OnAuthFinished -= OnAuthFinished;
		GooglePlayManager.ActionScoreSubmited -= OnScoreSubmited;
		GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;
		EventCreator.currentEventString -= currentEventFunc;
		IsInitialized = false;
	}

	/// <summary>
	/// The 2.5 second WaitForSeconds uses scaled time, so it does not advance while Time.timeScale
	/// is 0. Like any Unity coroutine, it stops without connecting if this object is deactivated or
	/// destroyed first.
	/// </summary>
	IEnumerator startGP()
	{
		yield return new WaitForSeconds(2.5f);
		GooglePlayConnection.Instance.Connect();
	}

	/// <summary>
	/// The two game-end events are static on other scripts. They are paired with OnDisable so a
	/// disabled or destroyed instance stops receiving score submissions.
	/// </summary>
	void OnEnable()
	{
		finishline.myGameCenterFL += updateLeaderBoard;
		gameOverScript.myGameCenter += updateLeaderBoard;
	}

	void OnDisable()
	{
		finishline.myGameCenterFL -= updateLeaderBoard;
		gameOverScript.myGameCenter -= updateLeaderBoard;
	}

	/// <summary>
	/// Opens the service's built-in list of all boards. It does not touch the panel or the arrays.
	/// </summary>
	public void loadLeaderBoards()
	{
        GooglePlayManager.Instance.ShowLeaderBoardsUI();
    }

	//method that handles the submission of score for given leaderboard ID calling appropriate coroutines
	public void updateLeaderBoard(float score, string leaderBoardId)
	{
		// Adds a one-shot handler on each call. OnScoreSubmited removes itself after the first
		// result, so each submit is logged once; a call that submits nothing leaves it waiting, and
		// the removal first keeps that from adding a second copy.
		GooglePlayManager.ActionScoreSubmited -= OnScoreSubmited;
		GooglePlayManager.ActionScoreSubmited += new System.Action<GP_LeaderboardResult> (OnScoreSubmited);

		// Each case submits first, then, only if that board has been loaded, updates the cached
		// arrays and the panel rows. The rows are written whatever event the panel currently
		// shows, so they show the just-finished event until currentEventFunc repaints them. Keys
		// not listed here fall through the switch; nothing is submitted or changed locally.
		switch (leaderBoardId)
		{
		case "BAHighScore":
			// This case has no cached board to update. The score is only cast to int, so 1234.9 is
			// submitted as 1234.
			GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_HIGHSCORE", (int) score);
			break;
		case "highjump":
			// Metres are sent as whole centimetres: 7.856 m becomes 785.6, and the int cast
			// truncates it to 785. The same scaling is used for every distance case below; the
			// panel keeps metres.
			GooglePlayManager.Instance.SubmitScoreById(leaderboardId_highjump, (int) (score * 100));
			// Without a loaded board, slot 0 holds no service value to compare against, so the
			// local update is skipped and only the submit happens.
			if(loadedLeaderboard_highjump != null)
			{
				// Higher is better for distances. The first slot the score beats is overwritten,
				// and the lower slots keep their values rather than moving down. For example, with
				// 2.31, 2.20 and 2.05 cached, a jump of 2.25 fails the first test, passes the
				// second, and replaces 2.20 as rank two.
				if( score > scores_highjump[0])
				{
					scores_highjump[0] = score;
					// Slot 3 is the player's own row, so the player's entry is also set to this
					// score with the same rank label. The rank and score that loadLeaderboardData
					// put there are overwritten.
					scores_highjump[3] = score;
					usernames_highjump[0] = "1. " + playerName;
					usernames_highjump[3] = "1. " + playerName;
					// Row 3 and the matching rank row are written straight away with two decimals
					// and an "M" suffix, so the panel reflects the new result without waiting for
					// a reload.
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
					onlineLeaderBoard.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
				}
				else if( score > scores_highjump[1])
				{
					scores_highjump[1] = score;
					scores_highjump[3] = score;
					usernames_highjump[1] = "2. " + playerName;
					usernames_highjump[3] = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
					onlineLeaderBoard.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
				}
				else if( score > scores_highjump[2])
				{
					scores_highjump[2] = score;
					scores_highjump[3] = score;
					usernames_highjump[2] = "3. " + playerName;
					usernames_highjump[3] = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
					onlineLeaderBoard.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
				}
			}
			break;
		case "longjump":
			// Same submit-then-patch pattern as highjump, with the same centimetre scaling and
			// two-decimal metre display.
			GooglePlayManager.Instance.SubmitScoreById(leaderboardId_longjump, (int) (score * 100));
			if(loadedLeaderboard_longjump != null)
			{
				if( score > scores_longjump[0])
				{
					scores_longjump[0] = score;
					scores_longjump[3] = score;
					usernames_longjump[0] = "1. " + playerName;
					usernames_longjump[3] = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
					onlineLeaderBoard.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
				}
				else if( score > scores_longjump[1])
				{
					scores_longjump[1] = score;
					scores_longjump[3] = score;
					usernames_longjump[1] = "2. " + playerName;
					usernames_longjump[3] = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
					onlineLeaderBoard.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
				}
				else if( score > scores_longjump[2])
				{
					scores_longjump[2] = score;
					scores_longjump[3] = score;
					usernames_longjump[2] = "3. " + playerName;
					usernames_longjump[3] = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
					onlineLeaderBoard.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
				}
			}
			
			break;
		case "javelin":
			GooglePlayManager.Instance.SubmitScoreById(leaderboardId_javelin, (int) (score * 100));
			if(loadedLeaderboard_javelin != null)
			{
				if( score > scores_javelin[0])
				{
					scores_javelin[0] = score;
					scores_javelin[3] = score;
					usernames_javelin[0] = "1. " + playerName;
					usernames_javelin[3] = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
					onlineLeaderBoard.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
				}
				else if( score > scores_javelin[1])
				{
					scores_javelin[1] = score;
					scores_javelin[3] = score;
					usernames_javelin[1] = "2. " + playerName;
					usernames_javelin[3] = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
					onlineLeaderBoard.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
				}
				else if( score > scores_javelin[2])
				{
					scores_javelin[2] = score;
					scores_javelin[3] = score;
					usernames_javelin[2] = "3. " + playerName;
					usernames_javelin[3] = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
					onlineLeaderBoard.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
				}
			}
			break;
		case "hammer":
			GooglePlayManager.Instance.SubmitScoreById(leaderboardId_hammer, (int) (score * 100));
			if(loadedLeaderboard_hammer != null)
			{
				if( score > scores_hammer[0])
				{
					scores_hammer[0] = score;
					scores_hammer[3] = score;
					usernames_hammer[0] = "1. " + playerName;
					usernames_hammer[3] = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
					onlineLeaderBoard.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
				}
				else if( score > scores_hammer[1])
				{
					scores_hammer[1] = score;
					scores_hammer[3] = score;
					usernames_hammer[1] = "2. " + playerName;
					usernames_hammer[3] = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
					onlineLeaderBoard.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
				}
				else if( score > scores_hammer[2])
				{
					scores_hammer[2] = score;
					scores_hammer[3] = score;
					usernames_hammer[2] = "3. " + playerName;
					usernames_hammer[3] = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
					onlineLeaderBoard.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
				}
			}
			break;
		case "discus":
			GooglePlayManager.Instance.SubmitScoreById(leaderboardId_discus, (int) (score * 100));
			if(loadedLeaderboard_discus != null)
			{
				if( score > scores_discus[0])
				{
					scores_discus[0] = score;
					scores_discus[3] = score;
					usernames_discus[0] = "1. " + playerName;
					usernames_discus[3] = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
					onlineLeaderBoard.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
				}
				else if( score > scores_discus[1])
				{
					scores_discus[1] = score;
					scores_discus[3] = score;
					usernames_discus[1] = "2. " + playerName;
					usernames_discus[3] = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
					onlineLeaderBoard.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
				}
				else if( score > scores_discus[2])
				{
					scores_discus[2] = score;
					scores_discus[3] = score;
					usernames_discus[2] = "3. " + playerName;
					usernames_discus[3] = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
					onlineLeaderBoard.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
				}
			}
			break;
		case "shotput":
			GooglePlayManager.Instance.SubmitScoreById(leaderboardId_shotput, (int) (score * 100));
			if(loadedLeaderboard_shotput != null)
			{
				if( score > scores_shotput[0])
				{
					scores_shotput[0] = score;
					scores_shotput[3] = score;
					usernames_shotput[0] = "1. " + playerName;
					usernames_shotput[3] = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
					onlineLeaderBoard.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
				}
				else if( score > scores_shotput[1])
				{
					scores_shotput[1] = score;
					scores_shotput[3] = score;
					usernames_shotput[1] = "2. " + playerName;
					usernames_shotput[3] = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
					onlineLeaderBoard.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
				}
				else if( score > scores_shotput[2])
				{
					scores_shotput[2] = score;
					scores_shotput[3] = score;
					usernames_shotput[2] = "3. " + playerName;
					usernames_shotput[3] = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
					onlineLeaderBoard.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "M";
				}
			}
			break;
		case "100m":
			// A time of 0 is treated as no result. The method returns before both the submit and
			// the local update. The score handler added at the top stays subscribed until a later
			// submit result arrives.
			if(score == 0)
			{
				return;
			}
			// Seconds are sent as milliseconds: 10.254 s becomes 10254 after truncation; the panel
			// keeps seconds, and loaded times are read back with /1000f.
			GooglePlayManager.Instance.SubmitScoreById(leaderboardId_100m, (int) (score * 1000));
			if(loadedLeaderboard_100m != null)
			{
				// Lower is better for races, so the comparisons use < instead of >. For example,
				// with 10.10, 10.30 and 10.50 cached, 10.20 replaces 10.30 as rank two. Displayed
				// times get an "s" suffix rather than "M".
				if( score < scores_100m[0])
				{
					scores_100m[0] = score;
					scores_100m[3] = score;
					usernames_100m[0] = "1. " + playerName;
					usernames_100m[3] = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "s";
					onlineLeaderBoard.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "s";
				}
				else if( score < scores_100m[1])
				{
					scores_100m[1] = score;
					scores_100m[3] = score;
					usernames_100m[1] = "2. " + playerName;
					usernames_100m[3] = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "s";
					onlineLeaderBoard.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "s";
				}
				else if( score < scores_100m[2])
				{
					scores_100m[2] = score;
					scores_100m[3] = score;
					usernames_100m[2] = "3. " + playerName;
					usernames_100m[3] = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "s";
					onlineLeaderBoard.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "s";
				}
			}
			break;
		case "110m":
			// Same zero guard as the 100m case: a zero hurdles time submits nothing and changes
			// nothing.
			if(score == 0)
			{
				return;
			}
			// Scaled to milliseconds and compared lower-is-better, exactly as the 100m case above.
			GooglePlayManager.Instance.SubmitScoreById(leaderboardId_110m, (int) (score * 1000));
			if(loadedLeaderboard_110m != null)
			{
				if( score < scores_110m[0])
				{
					scores_110m[0] = score;
					scores_110m[3] = score;
					usernames_110m[0] = "1. " + playerName;
					usernames_110m[3] = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "s";
					onlineLeaderBoard.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "1. " + playerName;
					onlineLeaderBoard.transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "s";
				}
				else if( score < scores_110m[1])
				{
					scores_110m[1] = score;
					scores_110m[3] = score;
					usernames_110m[1] = "2. " + playerName;
					usernames_110m[3] = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "s";
					onlineLeaderBoard.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "2. " + playerName;
					onlineLeaderBoard.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "s";
				}
				else if( score < scores_110m[2])
				{
					scores_110m[2] = score;
					scores_110m[3] = score;
					usernames_110m[2] = "3. " + playerName;
					usernames_110m[3] = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "s";
					onlineLeaderBoard.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = "3. " + playerName;
					onlineLeaderBoard.transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = score.ToString("f2") + "s";
				}
			}
			break;
		}
	}
		
	//{{ callback handlers

	private void OnScoreSubmited(GP_LeaderboardResult result) {
		// The handler unsubscribes before reading the result, so each subscription from
		// updateLeaderBoard logs at most once. Any later submit result needs a fresh subscription.
		GooglePlayManager.ActionScoreSubmited -= OnScoreSubmited;

		if(result.IsSucceeded) {
			Debug.Log ("Score Submitted");
		} else {
			Debug.Log ("Score Submit Failed");
		}
	}

	private void OnAchievementsLoaded (GooglePlayResult result)
	{
		// Detaches after the first load result. Nothing from the result is used, and later
		// achievement loads are not observed.
		GooglePlayManager.ActionAchievementsLoaded -= OnAchievementsLoaded;
	}

	/// <summary>
	/// Each unlock method passes its own fixed ID string. The public achievement constants above
	/// are separate values, so editing a constant does not change which achievement these methods
	/// unlock. All of them are static and go through the manager's singleton, so they can be called
	/// without an instance of this class.
	/// </summary>
	public static void sprintWRAchievement()
	{
		GooglePlayManager.Instance.UnlockAchievementById("ACHIEVEMENT_ID_SPRINT_WR");
	}
	
	public static void shotputWRAchievement()
	{
		GooglePlayManager.Instance.UnlockAchievementById("ACHIEVEMENT_ID_SHOTPUT_WR");
	}
	
	public static void discusWRAchievement()
	{
		GooglePlayManager.Instance.UnlockAchievementById("ACHIEVEMENT_ID_DISCUS_WR");

	}
	
	public static void hammerWRAchievement()
	{
		GooglePlayManager.Instance.UnlockAchievementById("ACHIEVEMENT_ID_HAMMER_WR");

	}
	
	public static void javelinWRAchievement()
	{
		GooglePlayManager.Instance.UnlockAchievementById("ACHIEVEMENT_ID_JAVELIN_WR");
	}
	
	public static void longjumpWRAchievement()
	{
		GooglePlayManager.Instance.UnlockAchievementById("ACHIEVEMENT_ID_LONGJUMP_WR");
	}
	
	public static void highjumpWRAchievement()
	{
		GooglePlayManager.Instance.UnlockAchievementById("ACHIEVEMENT_ID_HIGHJUMP_WR");
	}
	
	public static void hurdleWRAchievement()
	{
		GooglePlayManager.Instance.UnlockAchievementById("ACHIEVEMENT_ID_HURDLE_WR");

	}

	private void OnScoresListLoaded(GooglePlayResult result)
	{
		// A failed load leaves the previously fetched boards and arrays as they were.
		if(result.IsSucceeded)
		{
			// All eight boards are fetched again whichever board's load finished. With one
			// LoadTopScores request per board, this can run several times per refresh, and each
			// run rebuilds every loaded event's arrays.
			loadedLeaderboard_100m = GooglePlayManager.Instance.GetLeaderBoard(leaderboardId_100m);
			loadedLeaderboard_discus = GooglePlayManager.Instance.GetLeaderBoard(leaderboardId_discus);
			loadedLeaderboard_shotput = GooglePlayManager.Instance.GetLeaderBoard(leaderboardId_shotput);
			loadedLeaderboard_hammer = GooglePlayManager.Instance.GetLeaderBoard(leaderboardId_hammer);
			loadedLeaderboard_javelin = GooglePlayManager.Instance.GetLeaderBoard(leaderboardId_javelin);
			loadedLeaderboard_110m = GooglePlayManager.Instance.GetLeaderBoard(leaderboardId_110m);
			loadedLeaderboard_longjump = GooglePlayManager.Instance.GetLeaderBoard(leaderboardId_longjump);
			loadedLeaderboard_highjump = GooglePlayManager.Instance.GetLeaderBoard(leaderboardId_highjump);

			// Runs after all eight fields are assigned, so loadLeaderboardData sees every board
			// currently available, not just the one that triggered the callback.
			loadLeaderboardData();
		}
	}
	
	private void OnLeaderBoardsLoaded(GooglePlayResult result) {
		// remove handler
		GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;
		
		// The handler removes itself before checking the result. A failed list load therefore
		// stops the chain until OnPlayerConnected subscribes again.
		if(result.IsSucceeded) {
			loadmyLeaderboard();
		}
	}
	
	public void loadmyLeaderboard()
	{		
		// Each request asks for up to four all-time global entries. Completion arrives through
		// ActionScoresListLoaded, which leads to OnScoresListLoaded. The collection and time span
		// here must match what loadLeaderboardData reads.
		GooglePlayManager.Instance.LoadTopScores(leaderboardId_100m, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL, 4);
		GooglePlayManager.Instance.LoadTopScores(leaderboardId_110m, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL, 4);
		GooglePlayManager.Instance.LoadTopScores(leaderboardId_shotput, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL, 4);
		GooglePlayManager.Instance.LoadTopScores(leaderboardId_discus, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL, 4);
		GooglePlayManager.Instance.LoadTopScores(leaderboardId_hammer, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL, 4);
		GooglePlayManager.Instance.LoadTopScores(leaderboardId_longjump, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL, 4);
		GooglePlayManager.Instance.LoadTopScores(leaderboardId_javelin, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL, 4);
		GooglePlayManager.Instance.LoadTopScores(leaderboardId_highjump, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL, 4);
	}

	/// <summary>
	/// This is the only place the online panel is shown. On success it also requests top scores
	/// directly, without waiting for the Google Play leaderboard list. On failure it returns to the
	/// local panel, after which currentEventFunc ignores event changes.
	/// </summary>
	private void OnAuthFinished(ISN_Result res) {
		if(res.IsSucceeded) {
			loadmyLeaderboard ();
			localLeaderBoard.SetActive(false);
			onlineLeaderBoard.SetActive(true);
			// Overwrites the name set by OnPlayerConnected with this service's alias. Whichever
			// callback runs last decides the name used in row labels.
			playerName =  GameCenterManager.Player.Alias;
		} else {
			onlineLeaderBoard.SetActive(false);
			localLeaderBoard.SetActive(true);
		}
	}

	/// <summary>
	/// Turns a numeric rank into short text and stores it as the player's slot 3 label for the
	/// given event. Ranks of a thousand or more become one-decimal K values, and ranks of a million
	/// or more become M values. For example, 42 gives "42. name", 1500 gives "1.5K. name", and
	/// 2300000 gives "2.3M. name". Formatting follows the current culture, so the decimal separator
	/// may be a comma. An unrecognised mode writes nothing.
	/// </summary>
	private void setCurrentPlayerRank (string whichmode, int actRank)
	{
		switch (whichmode)
		{
		case "100m":
			rankConvert = actRank;
			// The int rank is copied into a float so the same thresholds and divisions apply. At
			// these sizes, one decimal place hides any float rounding.
			if (rankConvert >= 1e6f)
			{
				rankConvertString = (rankConvert/1e6f).ToString("f1") + "M";
			}
			else if (rankConvert >= 1e3f)
			{
				rankConvertString = (rankConvert/1e3f).ToString("f1") + "K";
			}
			else
			{
				rankConvertString = rankConvert.ToString("f0");
			}
			// Only the name slot is written here. The caller sets the matching score in slot 3
			// before this call.
			usernames_100m[3] = rankConvertString + ". " + playerName;
			break;
		// Each remaining event repeats the same thresholds and differs only in which names array
		// gets the label.
		case "110m":
			rankConvert = actRank;
			if (rankConvert >= 1e6f)
			{
				rankConvertString = (rankConvert/1e6f).ToString("f1") + "M";
			}
			else if (rankConvert >= 1e3f)
			{
				rankConvertString = (rankConvert/1e3f).ToString("f1") + "K";
			}
			else
			{
				rankConvertString = rankConvert.ToString("f0");
			}
			usernames_110m[3] = rankConvertString + ". " + playerName;
			break;
		case "shotput":
			rankConvert = actRank;
			if (rankConvert >= 1e6f)
			{
				rankConvertString = (rankConvert/1e6f).ToString("f1") + "M";
			}
			else if (rankConvert >= 1e3f)
			{
				rankConvertString = (rankConvert/1e3f).ToString("f1") + "K";
			}
			else
			{
				rankConvertString = rankConvert.ToString("f0");
			}
			usernames_shotput[3] = rankConvertString + ". " + playerName;
			break;
		case "discus":
			rankConvert = actRank;
			if (rankConvert >= 1e6f)
			{
				rankConvertString = (rankConvert/1e6f).ToString("f1") + "M";
			}
			else if (rankConvert >= 1e3f)
			{
				rankConvertString = (rankConvert/1e3f).ToString("f1") + "K";
			}
			else
			{
				rankConvertString = rankConvert.ToString("f0");
			}
			usernames_discus[3] = rankConvertString + ". " + playerName;
			break;
		case "hammer":
			rankConvert = actRank;
			if (rankConvert >= 1e6f)
			{
				rankConvertString = (rankConvert/1e6f).ToString("f1") + "M";
			}
			else if (rankConvert >= 1e3f)
			{
				rankConvertString = (rankConvert/1e3f).ToString("f1") + "K";
			}
			else
			{
				rankConvertString = rankConvert.ToString("f0");
			}
			usernames_hammer[3] = rankConvertString + ". " + playerName;
			break;
		case "javelin":
			rankConvert = actRank;
			if (rankConvert >= 1e6f)
			{
				rankConvertString = (rankConvert/1e6f).ToString("f1") + "M";
			}
			else if (rankConvert >= 1e3f)
			{
				rankConvertString = (rankConvert/1e3f).ToString("f1") + "K";
			}
			else
			{
				rankConvertString = rankConvert.ToString("f0");
			}
			usernames_javelin[3] = rankConvertString + ". " + playerName;
			break;
		case "longjump":
			rankConvert = actRank;
			if (rankConvert >= 1e6f)
			{
				rankConvertString = (rankConvert/1e6f).ToString("f1") + "M";
			}
			else if (rankConvert >= 1e3f)
			{
				rankConvertString = (rankConvert/1e3f).ToString("f1") + "K";
			}
			else
			{
				rankConvertString = rankConvert.ToString("f0");
			}
			usernames_longjump[3] = rankConvertString + ". " + playerName;
			break;
		case "highjump":
			rankConvert = actRank;
			if (rankConvert >= 1e6f)
			{
				rankConvertString = (rankConvert/1e6f).ToString("f1") + "M";
			}
			else if (rankConvert >= 1e3f)
			{
				rankConvertString = (rankConvert/1e3f).ToString("f1") + "K";
			}
			else
			{
				rankConvertString = rankConvert.ToString("f0");
			}
			usernames_highjump[3] = rankConvertString + ". " + playerName;
			break;
		}
	}
	

	//  top 3 split
	private void loadLeaderboardData ()
	{
		// Rebuilds each loaded event's cached rows from the service. Boards that are null are
		// skipped and keep their old arrays. Blocks run independently, so one missing board does
		// not stop the others.
		if (loadedLeaderboard_100m != null)
		{
			// Must be set before setCurrentPlayerRank is called below, because that call selects
			// the names array by this key.
			leaderboardMode = "100m";
			// The loop reads ranks 1 to 3 into slots 0 to 2. A rank with no score leaves its slot
			// unchanged, so a board with fewer than three entries keeps older values in the
			// missing places.
			for (int i = 1; i < 4; i++) {
				GPScore score = loadedLeaderboard_100m.GetScore(i , GPBoardTimeSpan.ALL_TIME, displayCollection);
				if(score != null) {
					// Stored race times come back in milliseconds and are divided by 1000. For
					// example, 10254 becomes 10.254, which the panel shows as "10.25s".
					scores_100m[i-1] = score.LongScore/1000f;
					
					// If the player for this score is not found, the score slot is still updated
					// but the name keeps its previous text. The two can then refer to different
					// players.
					GooglePlayerTemplate player = GooglePlayManager.Instance.GetPlayerById(score.PlayerId);
					if(player != null) {
						usernames_100m[i-1] = i + ". " + player.name;
					} 
				}
			}
			// Fills slot 3 with the local player's own score and rank. If the player has no score
			// on this board, slot 3 keeps its previous values.
			if (loadedLeaderboard_100m.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, displayCollection) != null)
			{
				GPScore score = loadedLeaderboard_100m.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, displayCollection);
				scores_100m[3] = score.LongScore/1000f;
				// Passes the service rank, not the slot, so a player outside the top three still
				// gets a label such as "57. name".
				setCurrentPlayerRank(leaderboardMode,score.Rank);
			}

		}

		if (loadedLeaderboard_110m != null)
		{
			leaderboardMode = "110m";
			// loop all top 3 for, 110m scores
			for (int i = 1; i < 4; i++) {
				GPScore score = loadedLeaderboard_110m.GetScore(i , GPBoardTimeSpan.ALL_TIME, displayCollection);
				if(score != null) {
					scores_110m[i-1] = score.LongScore/1000f;
					
					GooglePlayerTemplate player = GooglePlayManager.Instance.GetPlayerById(score.PlayerId);
					if(player != null) {
						usernames_110m[i-1] =  i + ". " + player.name;
					} 
				}
			}
			if (loadedLeaderboard_110m.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, displayCollection) != null)
			{
				GPScore score = loadedLeaderboard_110m.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, displayCollection);
				scores_110m[3] = score.LongScore/1000f;
				setCurrentPlayerRank(leaderboardMode,score.Rank);
			}

		}
		
		if (loadedLeaderboard_shotput != null)
		{
			leaderboardMode = "shotput";
			// loop all top 3 for, shotput scores
			for (int i = 1; i < 4; i++) {
				GPScore score = loadedLeaderboard_shotput.GetScore(i , GPBoardTimeSpan.ALL_TIME, displayCollection);
				if(score != null) {
					// Field event distances were submitted as centimetres and are divided by 100.
					// For example, 1845 becomes 18.45 metres.
					scores_shotput[i-1] = score.LongScore/100f;
					
					GooglePlayerTemplate player = GooglePlayManager.Instance.GetPlayerById(score.PlayerId);
					if(player != null) {
						usernames_shotput[i-1] = i + ". " + player.name;
					} 
				}
			}
			if (loadedLeaderboard_shotput.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, displayCollection) != null)
			{
				GPScore score = loadedLeaderboard_shotput.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, displayCollection);
				scores_shotput[3] = score.LongScore/100f;
				setCurrentPlayerRank(leaderboardMode,score.Rank);
			}

		}
		
		if (loadedLeaderboard_discus != null)
		{
			leaderboardMode = "discus";
			// loop all top 3 for, discus scores
			for (int i = 1; i < 4; i++) {
				GPScore score = loadedLeaderboard_discus.GetScore(i , GPBoardTimeSpan.ALL_TIME, displayCollection);
				if(score != null) {
					scores_discus[i-1] = score.LongScore/100f;
					
					GooglePlayerTemplate player = GooglePlayManager.Instance.GetPlayerById(score.PlayerId);
					if(player != null) {
						usernames_discus[i-1] = i + ". " + player.name;
					} 
				}
			}
			if (loadedLeaderboard_discus.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, displayCollection) != null)
			{
				GPScore score = loadedLeaderboard_discus.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, displayCollection);
				scores_discus[3] = score.LongScore/100f;
				setCurrentPlayerRank(leaderboardMode,score.Rank);
			}

		}
		
		if (loadedLeaderboard_hammer != null)
		{
			leaderboardMode = "hammer";
			// loop all top 3 for, hammer scores
			for (int i = 1; i < 4; i++) {
				GPScore score = loadedLeaderboard_hammer.GetScore(i , GPBoardTimeSpan.ALL_TIME, displayCollection);
				if(score != null) {
					scores_hammer[i-1] = score.LongScore/100f;
					
					GooglePlayerTemplate player = GooglePlayManager.Instance.GetPlayerById(score.PlayerId);
					if(player != null) {
						usernames_hammer[i-1] = i + ". " +player.name;
					} 
				}
			}
			if (loadedLeaderboard_hammer.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, displayCollection) != null)
			{
				GPScore score = loadedLeaderboard_hammer.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, displayCollection);
				scores_hammer[3] = score.LongScore/100f;
				setCurrentPlayerRank(leaderboardMode,score.Rank);
			}

		}
		
		if (loadedLeaderboard_javelin != null)
		{
			leaderboardMode = "javelin";
			// loop all top 3 for, javelin scores
			for (int i = 1; i < 4; i++) {
				GPScore score = loadedLeaderboard_javelin.GetScore(i , GPBoardTimeSpan.ALL_TIME, displayCollection);
				if(score != null) {
					scores_javelin[i-1] = score.LongScore/100f;
					
					GooglePlayerTemplate player = GooglePlayManager.Instance.GetPlayerById(score.PlayerId);
					if(player != null) {
						usernames_javelin[i-1] = i + ". " +player.name; 
					} 
				}
			}
			if (loadedLeaderboard_javelin.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, displayCollection) != null)
			{
				GPScore score = loadedLeaderboard_javelin.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, displayCollection);
				scores_javelin[3] = score.LongScore/100f;
				setCurrentPlayerRank(leaderboardMode,score.Rank);
			}

		}
		
		if (loadedLeaderboard_longjump != null)
		{
			leaderboardMode = "longjump";
			// loop all top 3 for,long jump scores
			for (int i = 1; i < 4; i++) {
				GPScore score = loadedLeaderboard_longjump.GetScore(i , GPBoardTimeSpan.ALL_TIME, displayCollection);
				if(score != null) {
					scores_longjump[i-1] = score.LongScore/100f;
					
					GooglePlayerTemplate player = GooglePlayManager.Instance.GetPlayerById(score.PlayerId);
					if(player != null) {
						usernames_longjump[i-1] = i + ". " + player.name;
					} 
				}
			}
			if (loadedLeaderboard_longjump.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, displayCollection) != null)
			{
				GPScore score = loadedLeaderboard_longjump.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, displayCollection);
				scores_longjump[3] = score.LongScore/100f;
				setCurrentPlayerRank(leaderboardMode,score.Rank);
			}
		}

		if (loadedLeaderboard_highjump != null)
		{
			leaderboardMode = "highjump";
			// loop all top 3 for,high jump scores
			for (int i = 1; i < 4; i++) {
				GPScore score = loadedLeaderboard_highjump.GetScore(i , GPBoardTimeSpan.ALL_TIME, displayCollection);
				if(score != null) {
					scores_highjump[i-1] = score.LongScore/100f;
					
					GooglePlayerTemplate player = GooglePlayManager.Instance.GetPlayerById(score.PlayerId);
					if(player != null) {
						usernames_highjump[i-1] = i + ". " + player.name;
					} 
				}
			}
			if (loadedLeaderboard_highjump.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, displayCollection) != null)
			{
				GPScore score = loadedLeaderboard_highjump.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, displayCollection);
				scores_highjump[3] = score.LongScore/100f;
				setCurrentPlayerRank(leaderboardMode,score.Rank);
			}

		}

	}

	//{{ local event update current leaderboardstrings

	void currentEventFunc(string myEventString)
	{
		// Checks only the panel's own active flag. While it is off, event changes are ignored, and
		// the panel shows stale rows until the next change after it is turned on.
		if(!onlineLeaderBoard.activeSelf)
		{
			return;
		}
		// Recorded only after the panel check, so changes made while the panel is off are not
		// remembered.
		localEvent = myEventString;
		// The case strings must match both the keys EventCreator sends and the keys
		// updateLeaderBoard receives. A key missing from either place leaves that event's rows
		// unpainted.
		switch (myEventString)
		{
		case "highjump":
				// Names are written as they are because they already carry their rank prefix. Slot
				// 3 may read, for example, "1.2K. name".
				onlineLeaderBoard.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = usernames_highjump[0];
				onlineLeaderBoard.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = usernames_highjump[1];
				onlineLeaderBoard.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = usernames_highjump[2];
				onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = usernames_highjump[3];
			// Scores are formatted with two decimals and a unit suffix. For example, 7.856 is
			// shown as "7.86M".
			onlineLeaderBoard.transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_highjump[0].ToString("f2") + "M";
			onlineLeaderBoard.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_highjump[1].ToString("f2") + "M";
			onlineLeaderBoard.transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_highjump[2].ToString("f2") + "M";
			onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_highjump[3].ToString("f2") + "M";
			break;
		case "longjump":
				onlineLeaderBoard.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = usernames_longjump[0];
				onlineLeaderBoard.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = usernames_longjump[1];
				onlineLeaderBoard.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = usernames_longjump[2];
				onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = usernames_longjump[3];
			onlineLeaderBoard.transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_longjump[0].ToString("f2") + "M";
			onlineLeaderBoard.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_longjump[1].ToString("f2") + "M";
			onlineLeaderBoard.transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_longjump[2].ToString("f2") + "M";
			onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_longjump[3].ToString("f2") + "M";
			break;
		case "javelin":
				onlineLeaderBoard.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = usernames_javelin[0];
				onlineLeaderBoard.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = usernames_javelin[1];
				onlineLeaderBoard.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = usernames_javelin[2];
				onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = usernames_javelin[3];
			onlineLeaderBoard.transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_javelin[0].ToString("f2") + "M";
			onlineLeaderBoard.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_javelin[1].ToString("f2") + "M";
			onlineLeaderBoard.transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_javelin[2].ToString("f2") + "M";
			onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_javelin[3].ToString("f2") + "M";
			break;
		case "hammer":
				onlineLeaderBoard.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = usernames_hammer[0];
				onlineLeaderBoard.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = usernames_hammer[1];
				onlineLeaderBoard.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = usernames_hammer[2];
				onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = usernames_hammer[3];
			onlineLeaderBoard.transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_hammer[0].ToString("f2") + "M";
			onlineLeaderBoard.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_hammer[1].ToString("f2") + "M";
			onlineLeaderBoard.transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_hammer[2].ToString("f2") + "M";
			onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_hammer[3].ToString("f2") + "M";
			break;
		case "discus":
				onlineLeaderBoard.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = usernames_discus[0];
				onlineLeaderBoard.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = usernames_discus[1];
				onlineLeaderBoard.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = usernames_discus[2];
				onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = usernames_discus[3];
			onlineLeaderBoard.transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_discus[0].ToString("f2") + "M";
			onlineLeaderBoard.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_discus[1].ToString("f2") + "M";
			onlineLeaderBoard.transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_discus[2].ToString("f2") + "M";
			onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_discus[3].ToString("f2") + "M";
			break;
		case "shotput":
				onlineLeaderBoard.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = usernames_shotput[0];
				onlineLeaderBoard.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = usernames_shotput[1];
				onlineLeaderBoard.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = usernames_shotput[2];
				onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = usernames_shotput[3];
			onlineLeaderBoard.transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_shotput[0].ToString("f2") + "M";
			onlineLeaderBoard.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_shotput[1].ToString("f2") + "M";
			onlineLeaderBoard.transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_shotput[2].ToString("f2") + "M";
			onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_shotput[3].ToString("f2") + "M";
			break;
		case "100m":
				onlineLeaderBoard.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = usernames_100m[0];
				onlineLeaderBoard.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = usernames_100m[1];
				onlineLeaderBoard.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = usernames_100m[2];
				onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = usernames_100m[3];
			onlineLeaderBoard.transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_100m[0].ToString("f2") + "s";
			onlineLeaderBoard.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_100m[1].ToString("f2") + "s";
			onlineLeaderBoard.transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_100m[2].ToString("f2") + "s";
			onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_100m[3].ToString("f2") + "s";
			break;
		case "110m":
				onlineLeaderBoard.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = usernames_110m[0];
				onlineLeaderBoard.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = usernames_110m[1];
				onlineLeaderBoard.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = usernames_110m[2];
				onlineLeaderBoard.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = usernames_110m[3];
			onlineLeaderBoard.transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_110m[0].ToString("f2") + "s";
			onlineLeaderBoard.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_110m[1].ToString("f2") + "s";
			onlineLeaderBoard.transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_110m[2].ToString("f2") + "s";
			onlineLeaderBoard.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = scores_110m[3].ToString("f2") + "s";
			break;
		// Unknown event strings leave the rows as they were, though localEvent has already been
		// updated.
		default:
			break;
		}
	}
	
	//}} local event current leaderboardstrings

	//{{ log in and out of game center

	void OnPlayerDisconnected()
	{
		// Puts the button back to its sign-in label. It does not hide the online panel or clear
		// the cached arrays.
		if(SmartLocalization_Taltaren.signin == string.Empty)
		{
			GPSignInSettings.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "SIGN IN";
		}
		else
		{
			GPSignInSettings.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = SmartLocalization_Taltaren.signin;
		}

	}

	//callback is happening when player becames connected to the service
	void OnPlayerConnected()
	{
		// The name is set before the load chain starts, so rows patched by later submits carry
		// this name.
		playerName = GooglePlayManager.Instance.player.name;
		if(SmartLocalization_Taltaren.signout == string.Empty)
		{
			GPSignInSettings.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "SIGN OUT";
		}
		else
		{
			GPSignInSettings.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = SmartLocalization_Taltaren.signout;
		}

		// This adds a fresh one-shot subscription on each connect. OnLeaderBoardsLoaded detaches
		// it after the first result.
		GooglePlayManager.ActionLeaderboardsLoaded += new System.Action<GooglePlayResult>(OnLeaderBoardsLoaded);
		// The list load completes through ActionLeaderboardsLoaded. Only after it succeeds does
		// loadmyLeaderboard request the top scores.
		GooglePlayManager.Instance.LoadLeaderBoards ();
		
	}

	//switch connection state
	public void ConncetButtonPress() {
		
		// Acts as a toggle: when connected it disconnects, and otherwise it connects. The result
		// comes back through the connected and disconnected callbacks, which update the button
		// label.
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			GooglePlayConnection.Instance.Disconnect();
		} else {
			// The key is written only when absent, so an existing value, including 0, is left as
			// it is. Only a first manual connect turns on the automatic connect that Awake
			// performs on later launches.
			if(!PlayerPrefs.HasKey("AndroidGP") ){
				PlayerPrefs.SetInt("AndroidGP", 1);
			}
			GooglePlayConnection.Instance.Connect();
		}
	}
	//}}
}
