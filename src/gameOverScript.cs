using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game-over screen. A failed event shows it; eventListener keeps its score texts. The player continues the
/// same event for gems (1 for the first continue of a game, one more for each further one) or ends
/// the game, which submits the final score and goes back to the main menu.
/// </summary>
public class gameOverScript : MonoBehaviour {

	public static bool gameOver;

	public delegate void retryEventHandler(bool retry);
	public static event retryEventHandler accessRetry;

	public delegate void resetAttemptUIHandler(bool reset);
	public static event resetAttemptUIHandler resetAttemptUI;

	public delegate void leaderBoardHandler(float score, string leaderBoardId);
	public static event leaderBoardHandler myGameCenter;

	public GameObject gameOverScreen;
	public GameObject eventCreatorGO;
	public Text gemCostTXT;
	public Text gemsTXT;

	static gameOverScript current;
	int continues;
	float finalScore;

	void Awake () {
		current = this;
		EventCreator.retryGame += new EventCreator.retryEventHandler(showGameOver);
		BAInAppPurchase.myPurchase += new BAInAppPurchase.realPurchEventHandler(updateGems);
	}

	void OnDestroy () {
		EventCreator.retryGame -= new EventCreator.retryEventHandler(showGameOver);
		BAInAppPurchase.myPurchase -= new BAInAppPurchase.realPurchEventHandler(updateGems);
	}

	// vid asks for a video continue; no ad service is part of the game, so it is not offered.
	void showGameOver(bool gem, bool vid, float finalscore) {
		gameOver = true;
		finalScore = finalscore;
		gameOverScreen.SetActive(true);
		updateGems(true);
	}

	int gemCost() {
		return continues + 1;
	}

	void updateGems(bool purchased) {
		gemsTXT.text = PlayerPrefs.GetInt("gems").ToString();
		if (gemCost() == 1) {
			gemCostTXT.text = gemCost() + " " + SmartLocalization_Taltaren.gemContinue;
		} else {
			gemCostTXT.text = gemCost() + " " + SmartLocalization_Taltaren.gemsContinue;
		}
	}

	public void continueWithGems() {
		if (PlayerPrefs.GetInt("gems") < gemCost()) {
			print("not enough gems");
			return;
		}
		PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - gemCost());
		continues++;
		resetUINow();
		resetAttemptUI(true);
		accessRetry(true);
	}

	public void endGame() {
		myGameCenter(finalScore, "BAHighScore");
		continues = 0;
		resetUINow();
		eventCreatorGO.SendMessage("mainMenu");
	}

	public static void resetUINow() {
		gameOver = false;
		current.gameOverScreen.SetActive(false);
	}
}
