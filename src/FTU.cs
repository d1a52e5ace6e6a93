/*
 * Shows each athletics event's tutorial panel the first time that event starts, pausing the game
 * until the player dismisses it. EventCreator.nextEventTUT delivers event names to
 * currentEventFunc, which records the name in localEvent so pauseShow can reopen that event's
 * panel later. Whether a panel has been seen is kept in PlayerPrefs integer flags named after the
 * event plus "FTU": a missing key or 0 means show, and 1 means seen. nevershow sets a flag to 1
 * and resumes time, and resetTutorial sets every flag to 0. Practice mode never opens panels
 * automatically.
 */
using UnityEngine;

public class FTU : MonoBehaviour
{

	public GameObject mainTUT;
	public GameObject sprintTUT;
	public GameObject hurdleTUT;
	public GameObject shotputTUT;
	public GameObject discusTUT;
	public GameObject hammerTUT;
	public GameObject javelinTUT;
	public GameObject longjumpTUT;
	public GameObject highjumpTUT;
	/// <summary>
	/// Holds the most recent event name, stored even in practice mode. It stays null until the
	/// first event arrives, and pauseShow then falls to its default case and does nothing.
	/// </summary>
	string localEvent;
	// Use this for initialization
	void Awake ()
	{
		EventCreator.nextEventTUT += new EventCreator.nextEventHandler (currentEventFunc);
	}

	void OnDestroy ()
	{
		// A new delegate with the same target and method still removes the one added in Awake, so
		// a destroyed instance is no longer called.
		EventCreator.nextEventTUT -= new EventCreator.nextEventHandler (currentEventFunc);
	}

	// reset all the prefs saved values
	public void resetTutorial ()
	{
		PlayerPrefs.SetInt ("highjumpFTU", 0); 
		PlayerPrefs.SetInt ("longjumpFTU", 0); 
		PlayerPrefs.SetInt ("javelinFTU", 0); 
		PlayerPrefs.SetInt ("hammerFTU", 0); 
		PlayerPrefs.SetInt ("discusFTU", 0); 
		PlayerPrefs.SetInt ("shotputFTU", 0); 
		PlayerPrefs.SetInt ("100mFTU", 0); 
		PlayerPrefs.SetInt ("110mFTU", 0); 
		// Clearing mainFTU makes the next "100m" start show the main tutorial again before any
		// sprint tutorial.
		PlayerPrefs.SetInt ("mainFTU", 0); 
	}

	/// <summary>
	/// Names outside the eight cases, including "main", change nothing. Restoring time scale undoes
	/// the pause set in currentEventFunc, and practice mode skips it because no pause happened
	/// there. This method does not deactivate the panel.
	/// </summary>
	public void nevershow (string myString)
	{
		switch (myString) {
		case "highjump":
			PlayerPrefs.SetInt ("highjumpFTU", 1); 
			if (!EventCreator.practiceMode) {
				Time.timeScale = 1;
			}
			break;
		case "longjump":
			PlayerPrefs.SetInt ("longjumpFTU", 1); 
			if (!EventCreator.practiceMode) {
				Time.timeScale = 1;
			}
			break;
		case "javelin":
			PlayerPrefs.SetInt ("javelinFTU", 1); 
			if (!EventCreator.practiceMode) {
				Time.timeScale = 1;
			}
			break;
		case "hammer":
			PlayerPrefs.SetInt ("hammerFTU", 1); 
			if (!EventCreator.practiceMode) {
				Time.timeScale = 1;
			}
			break;
		case "discus":
			PlayerPrefs.SetInt ("discusFTU", 1); 
			if (!EventCreator.practiceMode) {
				Time.timeScale = 1;
			}
			break;
		case "shotput":
			PlayerPrefs.SetInt ("shotputFTU", 1); 
			if (!EventCreator.practiceMode) {
				Time.timeScale = 1;
			}
			break;
		case "100m":
			PlayerPrefs.SetInt ("100mFTU", 1); 
			if (!EventCreator.practiceMode) {
				Time.timeScale = 1;
			}
			break;
		case "110m":
			PlayerPrefs.SetInt ("110mFTU", 1); 
			if (!EventCreator.practiceMode) {
				Time.timeScale = 1;
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Reopens the current event's panel without checking flags or pausing time.
	/// </summary>
	public void pauseShow ()
	{
		switch (localEvent) {
		case "highjump":
			highjumpTUT.SetActive (true);
			break;
		case "longjump":
			longjumpTUT.SetActive (true);
			break;
		case "javelin":
			javelinTUT.SetActive (true);
			break;
		case "hammer":
			hammerTUT.SetActive (true);
			break;
		case "discus":
			discusTUT.SetActive (true);
			break;
		case "shotput":
			shotputTUT.SetActive (true);
			break;
		case "100m":
			sprintTUT.SetActive (true);
			break;
		case "110m":
			hurdleTUT.SetActive (true);
			break;
		default:
			break;
		}
	}

	void currentEventFunc (string myNextEventTUT)
	{
		localEvent = myNextEventTUT;
		// Returning after the assignment above keeps pauseShow usable in practice mode.
		if (EventCreator.practiceMode) {
			return;
		}
		switch (myNextEventTUT) {
		case "highjump":
			if (!PlayerPrefs.HasKey ("highjumpFTU") || PlayerPrefs.GetInt ("highjumpFTU") == 0) {
				highjumpTUT.SetActive (true);
				Time.timeScale = 0.0F;
			}
			break;
		case "longjump":
			if (!PlayerPrefs.HasKey ("longjumpFTU") || PlayerPrefs.GetInt ("longjumpFTU") == 0) {
				longjumpTUT.SetActive (true);
				Time.timeScale = 0.0F;
			}
			break;
		case "javelin":
			if (!PlayerPrefs.HasKey ("javelinFTU") || PlayerPrefs.GetInt ("javelinFTU") == 0) {
				javelinTUT.SetActive (true);
				Time.timeScale = 0.0F;
			}
			break;
		case "hammer":
			if (!PlayerPrefs.HasKey ("hammerFTU") || PlayerPrefs.GetInt ("hammerFTU") == 0) {
				hammerTUT.SetActive (true);
				Time.timeScale = 0.0F;
			}
			break;
		case "discus":
			if (!PlayerPrefs.HasKey ("discusFTU") || PlayerPrefs.GetInt ("discusFTU") == 0) {
				discusTUT.SetActive (true);
				Time.timeScale = 0.0F;
			}
			break;
		case "shotput":
			if (!PlayerPrefs.HasKey ("shotputFTU") || PlayerPrefs.GetInt ("shotputFTU") == 0) {
				shotputTUT.SetActive (true);
				Time.timeScale = 0.0F;
			}
			break;
		case "100m":
			// On the first "100m", only mainTUT appears: mainFTU becomes 1 and every event flag
			// becomes 0. On the next "100m", mainFTU is 1 and 100mFTU is 0, so sprintTUT appears
			// then.
			if (!PlayerPrefs.HasKey ("mainFTU") || PlayerPrefs.GetInt ("mainFTU") == 0) {
				mainTUT.SetActive (true);
				PlayerPrefs.SetInt ("mainFTU", 1); 
				PlayerPrefs.SetInt ("100mFTU", 0); 
				PlayerPrefs.SetInt ("highjumpFTU", 0); 
				PlayerPrefs.SetInt ("longjumpFTU", 0); 
				PlayerPrefs.SetInt ("javelinFTU", 0); 
				PlayerPrefs.SetInt ("hammerFTU", 0); 
				PlayerPrefs.SetInt ("discusFTU", 0); 
				PlayerPrefs.SetInt ("shotputFTU", 0); 
				PlayerPrefs.SetInt ("100mFTU", 0); 
				PlayerPrefs.SetInt ("110mFTU", 0); 
				// Time stays frozen until nevershow sets the scale back to 1.
				Time.timeScale = 0.0F;

			} else if (!PlayerPrefs.HasKey ("100mFTU") || PlayerPrefs.GetInt ("100mFTU") == 0) {
				sprintTUT.SetActive (true);
				Time.timeScale = 0.0F;
			} 
			break;
		case "110m":
			if (!PlayerPrefs.HasKey ("110mFTU") || PlayerPrefs.GetInt ("110mFTU") == 0) {
				hurdleTUT.SetActive (true);
				Time.timeScale = 0.0F;
			}
			break;
		default:
			break;
		}
	}
}
