/*
 * Runs a multi-event athletics game. It steps through a list of event names, sets up each event's
 * on-screen controls and qualifying mark, and turns the player's taps and holds into speed and
 * angle events for other components. Results come back through static events from the finish line
 * and athlete animation components. They are scored here and decide whether the player tries
 * again, moves to the next event or reaches the retry screen. Static fields such as masterLevel,
 * falseCount, throwAttempt and currentGameScore carry state between methods, and the string
 * mycurrentLevelString selects the branch in most of them. nextEvent must run before the input and
 * result handlers, because it sets that string and the qualifying requirement they read.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class EventCreator : MonoBehaviour
{   
    /// <summary>
    /// crowdNoise receives SendMessage calls that start crowd audio fades when a sprint starts and
    /// on a qualifying mark. eventListen receives "clickListenShotDisc" on the first discus or shot
    /// put tap.
    /// </summary>
    public GameObject crowdNoise, eventListen;

	/// <summary>
	/// Ordered event names indexed by myEventlocal. Entries are matched against the literals in the
	/// switch statements ("100m", "110m", "hammer", "javelin", "longjump", "highjump", "shotput",
	/// "discus"), so any other name gets no qualifying mark and no event-specific controls.
	/// </summary>
	public string[] levels;
    /// <summary>
    /// Name of the event being played, copied from levels or from practiceString by nextEvent. Most
    /// branches test this copy rather than the index.
    /// </summary>
    private string mycurrentLevelString;
	private int currentLevel = 1;
	/// <summary>
	/// Index into levels. It is -1 before the first event, so nextEvent's increment lands on 0.
	/// </summary>
	public int myEventlocal;
    /// <summary>
    /// Sprint false-start counter. -1 means none in this event, the first false start raises it to
    /// 0 and the second to 1, which ends the run in falseStarted.
    /// </summary>
    public static int falseCount;
    /// <summary>
    /// Attempt index for field events. It is -1 before the first attempt, so the increment in
    /// receivingThrowEvent numbers the attempts 0, 1 and 2.
    /// </summary>
    public static int throwAttempt;
    /// <summary>
    /// Round counter. nextEvent raises it each time the index passes the end of levels, and
    /// qualifyTime reads it to pick the mark for round 0, round 1 or any later round.
    /// </summary>
    public static int masterLevel = 0;
    /// <summary>
    /// Last whole degree seen by actionSound, used to detect the arrow rising.
    /// </summary>
    private int convertIntDegree;
    /// <summary>
    /// Best mark across the current field event's attempts. It is scored after the third attempt
    /// and then set back to 0.
    /// </summary>
    private float storeBestEffort;
    /// <summary>
    /// Set by setActionSpeed; the sprint taps in myControls read the "ActionSpeed" pref instead.
    /// </summary>
    public float actionSpeed;

    /// <summary>
    /// ActionOne and ActionTwo are switched between clickable and not through their Image
    /// raycastTarget. RunOne and RunTwo are hidden for hammer, and in discus and shot put when the
    /// angle meter comes up.
    /// </summary>
    public GameObject ActionButton, ActionOne, ActionTwo, RunOne, RunTwo;
    /// <summary>
    /// True while the action input is held, as last reported to actionState; Update and HJUpdate
    /// read it each frame.
    /// </summary>
    bool isAction = false;
    /// <summary>
    /// While true, the javelin and long jump branches of actionState ignore input. resetSettings
    /// and qualifyNextLevel clear it.
    /// </summary>
    public static bool actionOff = false;
    /// <summary>
    /// Set once a release locks the angle, so later presses can't restart the meter until
    /// turnonAction clears it.
    /// </summary>
    bool completedAction = false;
    public GameObject CamPos;
    /// <summary>
    /// Latched true by the first attempt that reaches the mark. A later, weaker attempt can't undo
    /// qualification, and the qualified animation plays once per event.
    /// </summary>
    bool didPlayerQualify = false;
    public GameObject HJControls;
    /// <summary>
    /// Height HJUpdate pins the high jumper to. It rises during takeoff and then falls through the
    /// tween that feeds updateHJHeight.
    /// </summary>
    float HJHeight;
    /// <summary>
    /// Per-frame x step applied over the bar, eased toward 0.12 while action is held.
    /// </summary>
    float HJXaxis;
    float HJGrav;
    /// <summary>
    /// Smoothed takeoff height. HJFalling uses it as the start value of the fall tween.
    /// </summary>
    float HJjumpHeight;
    float degreeConvert;

	/// <summary>
	/// Start runs after the Awake calls of the scene's objects, so mainMenu opens the first event
	/// only after this component has subscribed and seeded its prefs.
	/// </summary>
	void Start() {

	    mainMenu ();
	}

	/// <summary>
	/// Static events that any script can subscribe to. The methods below raise them to push run
	/// speed, angles, UI text, markers and scores outward.
	/// </summary>
	public delegate void speedEventHandler(float spd);
	public static event speedEventHandler mySpeed;

    public delegate void startraceEventHandler(bool start);
    public static event startraceEventHandler startbool;

    public delegate void raceUIEventHandler(string readyset);
    public static event raceUIEventHandler readysetstring;

    public delegate void qualifyUIEventHandler(string qualifyString);
    public static event qualifyUIEventHandler thisQualFunc;
	
    public delegate void currenteventEventHandler(int myEvent);
    public static event currenteventEventHandler currentEvent;

    public delegate void currenteventStringEventHandler(string myEventString);
    public static event currenteventStringEventHandler currentEventString;

    /// <summary>
    /// Shared attempt and false-start marker. (0,0,true) clears it at the menu and on restart,
    /// (0,2,true) clears it between events, (n,1,false) marks miss or false start n, and
    /// (n,2,false) marks qualifying attempt or run n.
    /// </summary>
    public delegate void falseStarteventEventHandler(int falseStartCount, int qualColor, bool reset);
    public static event falseStarteventEventHandler falseStartCountFunc;

    public delegate void gameOverEventHandler(bool gameOver, float finalscore);
    public static event gameOverEventHandler gameOverFunc;

    /// <summary>
    /// Raised with (true, true, total score) whenever a run ends: a second false start, a failed
    /// sprint time, or three field attempts without reaching the mark.
    /// </summary>
    public delegate void retryEventHandler(bool gem, bool vid, float finalscore);
    public static event retryEventHandler retryGame;

    public delegate void throwAngleSpeedHandler(Transform throwangle);
    public static event throwAngleSpeedHandler throwAngle;

    public delegate void jumpAngleSpeedHandler(Transform jumpangle);
    public static event jumpAngleSpeedHandler jumpAngle;

    /// <summary>
    /// Carries the arrow transform and whether a throw is allowed. The flag is false when the
    /// animation reports the hammer can't be thrown at that moment.
    /// </summary>
    public delegate void hammerAngleSpeedHandler(Transform hammerangle, bool canThrow);
    public static event hammerAngleSpeedHandler hammerAngle;

    public delegate void scoringHandler(float gameScore, float highscore);
    public static event scoringHandler myScore;

    /// <summary>
    /// Receives the event name when a new event begins. It is not raised on retries, and for
    /// sprints it is not raised again after a false-start restart.
    /// </summary>
    public delegate void nextEventHandler(string myNextEventTUT);
    public static event nextEventHandler nextEventTUT;

	/// <summary>
	/// Subscribes to the finish line, athlete animation and game-over scripts so race ends,
	/// results, fouls, action prompts, high jump falls and retry requests all reach this class. It
	/// then seeds the tuning prefs.
	/// </summary>
	void Awake() {
		finishline.endbool += new finishline.endraceEventHandler (endRace);
        finishline.endEvent += new finishline.endeventtimeEventHandler(didQualify);
        AnimAthleteFunc.fouled += new AnimAthleteFunc.foulHandler(didQualify);
        AnimAthleteFunc.actionFunc += new AnimAthleteFunc.actionButtonHandler(turnonAction);
        AnimAthleteFunc.highJumpFall += new AnimAthleteFunc.highJumpHandler(HJFalling);
        gameOverScript.accessRetry += new gameOverScript.retryEventHandler(nextEvent);
        currentGameScore = 0f;
        // Parks the round banner off-screen at x -1609, the point masterLevelAnimation tweens
        // from.
        myRoundGO.transform.localPosition = new Vector3(-1609f, 0f, 0f);
        myRoundGO.SetActive(false);

        // These tuning values are written on every Awake, so values stored by the setter methods
        // below last only until the next load of this object.
        PlayerPrefs.SetFloat("Difficulty", 4f);
        PlayerPrefs.SetFloat("100mDifficulty", 10.05f);
        PlayerPrefs.SetFloat("ActionSpeed", 0.475f);
        PlayerPrefs.SetFloat("RunSpeed", 0.85f);
        PlayerPrefs.SetFloat("HammerDiff", 16f);
        PlayerPrefs.SetFloat("ShotDiscDiff", 12f);
        PlayerPrefs.SetFloat("ShotSpeed", 0.076f);
        PlayerPrefs.SetFloat("DiscSpeed", 0.08f);
        PlayerPrefs.SetFloat("LJSpeed", 0.08f);
        PlayerPrefs.SetFloat("JavSpeed", 0.095f);
        PlayerPrefs.SetFloat("javPower", 1f);
        PlayerPrefs.SetFloat("ljPower", 2f);
        PlayerPrefs.SetInt("Ads", 1);
        PlayerPrefs.SetInt("gems", 7777777);
	}

	/// <summary>
	/// Removal with new delegate instances works because C# delegates compare equal by target and
	/// method. Each handler added in Awake is therefore taken off, and the static events hold no
	/// destroyed instance.
	/// </summary>
	void OnDestroy() {
		finishline.endbool -= new finishline.endraceEventHandler (endRace);
        finishline.endEvent -= new finishline.endeventtimeEventHandler(didQualify);
        AnimAthleteFunc.fouled -= new AnimAthleteFunc.foulHandler(didQualify);
        AnimAthleteFunc.actionFunc -= new AnimAthleteFunc.actionButtonHandler(turnonAction);
        AnimAthleteFunc.highJumpFall -= new AnimAthleteFunc.highJumpHandler(HJFalling);
        gameOverScript.accessRetry -= new gameOverScript.retryEventHandler(nextEvent);
	}

    public static bool practiceMode = false;
    public string practiceString;

    /// <summary>
    /// Starts or restarts the single event named by myPractice. updateScoreUI first takes back the
    /// last event's points, and the tagged player object is destroyed before nextEvent sets the
    /// event up. With practiceMode true, nextEvent does not advance the index and configures
    /// practiceString instead of a levels entry.
    /// </summary>
    public void practiceGame(string myPractice){
        practiceMode = true;
        practiceString = myPractice;
        updateScoreUI();
        GameObject g = GameObject.FindGameObjectWithTag("Player");
        if (g != null) {
            Destroy(g);
        }
        gameOverScript.gameOver = false;
        masterLevel = 0;
        myEventlocal = 0;
        // -1 marks that no false starts or attempts have happened yet.
        falseCount = -1;
        falseStart = false;
        throwAttempt = -1;
        initShotDisc = false;
        storeEventScore = 0f;
        currentGameScore = 0f;
        restartPause.SetActive(false);
        nextEvent(false);
        eventListener.throwPowerOff = false;
        eventListener.throwingShot = false;
        gameOverScript.resetUINow();
    }

    /// <summary>
    /// Returns to the idle menu state: leaves practice, hides the high jump controls, clears the
    /// marker and removes the player. Setting the index to -1 makes nextEvent's increment select
    /// levels[0], and it also bypasses the discus and 100m skip checks, which need an index of 0 or
    /// more.
    /// </summary>
    public void mainMenu() {
        practiceMode = false;
        HJControls.SetActive(false);
        myEventlocal = -1;
        falseCount = -1;
        throwAttempt = -1;
        falseStartCountFunc(0, 0, true);
        restartPause.SetActive(true);
        didPlayerQualify = false;
        finishline.startmyRace = false;

        GameObject g = GameObject.FindGameObjectWithTag("Player");
        if (g != null) {
            Destroy(g);
        }
        nextEvent(false);

    }

    /// <summary>
    /// Resets round, counters and score, and publishes the zero score. Because myEventlocal is 0
    /// and nextEvent advances it, the run resumes at levels[1] or later. nextEvent's own score
    /// reset at index 0 is not reached from here, so the score is zeroed directly.
    /// </summary>
    public void restartGame() {
        gameOverScript.gameOver = false;
        masterLevel = 0;
        myEventlocal = 0;
        falseCount = -1;
        falseStart = false;
        throwAttempt = -1;
        initShotDisc = false;
        storeEventScore = 0f;
        currentGameScore = 0f;
        falseStartCountFunc(0, 0, true);
        myScore(currentGameScore, PlayerPrefs.GetFloat("playerHighScore"));
        nextEvent(false);
    }

    /// <summary>
    /// Set when nextEvent advances, and cleared again once its setup finishes.
    /// </summary>
    public static bool madeNextEvent = false;
    public static float currentGameScore = 0f;
    /// <summary>
    /// Points from the last scored event, kept so updateScoreUI can subtract them from the total
    /// and from earnedGems.
    /// </summary>
    public static float storeEventScore = 0f;

    /// <summary>
    /// Sets up an event. retryEvent false advances the index, except in practice. true replays the
    /// same index after clearing long jump animator flags, attempts and implements. The method then
    /// wraps into a new round past the end, publishes the event name and mark, switches controls
    /// for the event and raises the tutorial event. It does nothing while the game is over.
    /// </summary>
    public void nextEvent(bool retryEvent) {
        GC.Collect();
        if (gameOverScript.gameOver == true)
            return;
        
        // Cancels a pending start countdown, false-start timer or delayed reset, so none of them
        // fires into the new event.
        StopAllCoroutines();

        readysetstring(string.Empty);

        // Arrow back to 0°, and the readout drops to y -200, the position turnonAction tweens it
        // up from.
        actionArrow.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        degreesGO.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -200f);
        degreesGO.transform.GetChild(0).GetComponent<Text>().text = "0°";

        // High jump back to takeoff defaults; 16.5 is the lowest height HJUpdate clamps to.
        HJFalls = false;
        HJHeight = 16.5f;
        HJjumpHeight = 0f;
        HJGrav = 0.5f;
        eventListener.initShotDisc = false;

        if (retryEvent == false) {
            if(practiceMode == false){ //Since its not practice mode increase normally
                if(myEventlocal >= 0){
                    // After a discus the index steps once here and once below, so the entry
                    // following the discus is passed over. For example, with
                    // ["100m","discus","shotput","javelin"] and index 1, the index goes 1→2→3 and
                    // javelin comes next.
                    if(levels[myEventlocal] == "discus"){
                        myEventlocal++;
                    }
                    if(levels[myEventlocal] == "100m"){
                        // Random.Range with ints returns 0 to 99. The values 51 to 99, 49 of the
                        // 100, also pass over the entry after a 100m.
                        int random = UnityEngine.Random.Range(0, 100);
                        if(random > 50) {
                            myEventlocal++;
                        } else {
                            
                        }
                    }
                }
                myEventlocal++;
                madeNextEvent = true;
            }    
        } else { //You lost your event so don't increase the index and restart code
            if(eventListener.myPlayer != null) {
                eventListener.myPlayer.GetComponent<Animator>().SetBool("longjump", false);
                eventListener.myPlayer.GetComponent<Animator>().SetBool("longjumpland", false);
            }

            // A retry keeps the index. Attempts and qualification reset, the marker is cleared
            // outside practice, and thrown implements are removed.
            throwAttempt = -1;
            didPlayerQualify = false;
            if(practiceMode == false){
                falseStartCountFunc(0, 2, true);
            }
            
            print("firstEvent");

            destroyImplements();
        }
        // Passing the end starts a new round, and the index returns to 1, so levels[0] is played
        // only in the first round. For example, with 8 entries, index 8 becomes 1 and masterLevel
        // 0 becomes 1, which raises the marks qualifyTime publishes.
        if (myEventlocal >= levels.Length) {
            masterLevel++;
            masterLevelAnimation();
            myEventlocal = 1;
        }

         // The score resets only when the index is 0, the first event after mainMenu.
         if (myEventlocal == 0) {
            currentGameScore = 0f;
         }

        if(practiceMode == true){
            qualifyTime(practiceString, currentLevel);
            currentEventString(practiceString);
            mycurrentLevelString = practiceString;
        } else {
            qualifyTime(levels[myEventlocal], currentLevel); 
            currentEventString(levels[myEventlocal]);
            mycurrentLevelString = levels[myEventlocal];
        }

        // Hammer makes the hold buttons clickable and hides the run buttons; every other event
        // shows the run buttons.
        if(mycurrentLevelString == "hammer"){
            ActionOne.GetComponent<Image>().raycastTarget = true;
            ActionTwo.GetComponent<Image>().raycastTarget = true;
            RunOne.SetActive(false);
            RunTwo.SetActive(false);
        } else {
            RunOne.SetActive(true);
            RunTwo.SetActive(true);
        }

        // Both sprints begin with the starter countdown.
        if(mycurrentLevelString == "100m" || mycurrentLevelString == "110m"){
            StartCoroutine(startRace());
        }

		// The 100m has no hold action, so both hold buttons are hidden.
		if (mycurrentLevelString == "100m") {
				ActionOne.SetActive (false);
				ActionTwo.SetActive (false);
		} else {
			ActionOne.SetActive (true);
			ActionTwo.SetActive (true);
		}

        // High jump, javelin and long jump start with the hold buttons unclickable. turnonAction
        // enables them when the athlete's actionFunc event fires.
        if(mycurrentLevelString == "highjump") {
            HJControls.SetActive(true);
            ActionOne.GetComponent<Image>().raycastTarget = false;
            ActionTwo.GetComponent<Image>().raycastTarget = false;
        }

        if(mycurrentLevelString == "javelin") {
            ActionOne.GetComponent<Image>().raycastTarget = false;
            ActionTwo.GetComponent<Image>().raycastTarget = false;
        }

        if(mycurrentLevelString == "longjump") {
            ActionOne.GetComponent<Image>().raycastTarget = false;
            ActionTwo.GetComponent<Image>().raycastTarget = false;
        }

        blockControls = false;
        jumpHJFloat = 0f;
        myArrowDirect = actionArrow.transform;
        madeNextEvent = false;

        // The tutorial event is raised only for a new event. For sprints it is raised only while
        // falseCount is -1, so the restart after a first false start (falseCount 0) skips it.
        if (retryEvent == false) {
            if (levels[myEventlocal] == "100m" || levels[myEventlocal] == "110m") {
                if(falseCount == -1){
                    if(practiceMode == false){
                        nextEventTUT(levels[myEventlocal]);
                    } else {
                        nextEventTUT(practiceString);
                    }
                }
            } else {
                if(practiceMode == false){
                    nextEventTUT(levels[myEventlocal]);
                } else {
                    nextEventTUT(practiceString);
                }    
            }

        }
        }

    public GameObject myRoundGO;
    public Text myRoundTXT1, myRoundTXT2;

    /// <summary>
    /// Shows "ROUND n" with n = masterLevel + 1, so masterLevel 1 shows "ROUND 2"; a non-empty
    /// localized word replaces "ROUND". The banner slides from x -1609 to 1609 over 3 s, then
    /// resetmasterAnim runs.
    /// </summary>
    public void masterLevelAnimation() {
        myRoundGO.SetActive(true);
        if(SmartLocalization_Taltaren.level == string.Empty){
            myRoundTXT1.text = "ROUND " + (masterLevel + 1);
            myRoundTXT2.text = "ROUND " + (masterLevel + 1);    
        } else {
            myRoundTXT1.text = SmartLocalization_Taltaren.level + " " + (masterLevel + 1);
            myRoundTXT2.text = SmartLocalization_Taltaren.level + " " + (masterLevel + 1);
        }
        LeanTween.moveX(myRoundGO.GetComponent<RectTransform>(), 1609f, 3f).setOnComplete(resetmasterAnim);
    }

    /// <summary>
    /// Hides the banner and returns it to the left, so the next round's slide starts from the same
    /// place.
    /// </summary>
    public void resetmasterAnim() {
        myRoundGO.SetActive(false);
        myRoundGO.transform.localPosition = new Vector3(-1609f, 0f, 0f);
    }

    public GameObject actionArrow;
    /// <summary>
    /// Static handle to the arrow transform. nextEvent sets it, and HJUpdate refreshes it for shot
    /// put and discus while the meter is held.
    /// </summary>
    public static Transform myArrowDirect;
    float degreeZ = 0f;
    bool blockControls = false;
	/// <summary>
	/// Called by the athlete's actionFunc event and when the gun fires; false does nothing. With
	/// true it makes the hold buttons clickable (unclickable for hammer). Outside high jump it
	/// resets the readout to 0° and tweens it up to y 100 in 0.25 s, ignoring time scale. It also
	/// hides the run buttons for discus and shot put and plays the rising sound except in sprints.
	/// Clearing completedAction arms the meter for the next press.
	/// </summary>
	public void turnonAction(bool action){
		if (action == true) {

            if(mycurrentLevelString != "hammer"){
    			ActionOne.GetComponent<Image> ().raycastTarget = true;
    			ActionTwo.GetComponent<Image> ().raycastTarget = true;
            } else {
                ActionOne.GetComponent<Image> ().raycastTarget = false;
                ActionTwo.GetComponent<Image> ().raycastTarget = false;
            }


            if (mycurrentLevelString != "highjump") {
                print("resetting degrees");
                degreesGO.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -200f);
                degreesGO.transform.GetChild(0).GetComponent<Text>().text = "0°";
                LeanTween.moveY(degreesGO.GetComponent<RectTransform>(), 100f, 0.25f).setEase(LeanTweenType.easeInOutBack).setIgnoreTimeScale(true);
                if(mycurrentLevelString == "discus" || mycurrentLevelString == "shotput"){
                    RunOne.SetActive(false);
                    RunTwo.SetActive(false);
                }
               if(mycurrentLevelString != "100m" && mycurrentLevelString != "110m"){
                GetComponent<AudioSource>().PlayOneShot (degreeUpSound, .5f);
               }
   
            }
            completedAction = false;
		}
	}

    public AudioClip degreeUpSound, degreeClicks, gunshot;
    /// <summary>
    /// Compares whole degrees with the previous frame. 41 to 42 plays a click, 42 to 42 stays
    /// silent, and a drop such as a reset to 0 is silent but still stored.
    /// </summary>
    public void actionSound() {
        if (convertIntDegree < (int)actionArrow.transform.localEulerAngles.z) {
            GetComponent<AudioSource>().PlayOneShot(degreeClicks, .5f);
        }
        convertIntDegree = (int)actionArrow.transform.localEulerAngles.z;
    }

    public GameObject degreesGO;

	/// <summary>
	/// Receives press (true) and release (false). In the meter events a press tweens the arrow's z
	/// toward 90° over 0.65 s with ease-in cubic, ignoring time scale, so a longer hold gives a
	/// steeper angle and a hold of 0.65 s or more gives 90°. A release stops the tween and reads
	/// the angle.
	/// </summary>
	public void actionState(bool actionBool){

        isAction = actionBool;

		switch (mycurrentLevelString) {
		    case "hammer":
                // Hammer input counts only while the base animator layer is in state "Ham". When
                // canThrowHammer is false, hammerAngle reports false and the animation keeps
                // running.
                if(eventListener.myPlayer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Ham")){
                if(AnimAthleteFunc.canThrowHammer == true){
					if (actionBool == true) {
						// Animator speed 0 freezes the athlete while the meter rises; the release
						// sets it back to 1.
						eventListener.myPlayer.GetComponent<Animator> ().speed = 0f;
                        LeanTween.rotateZ (actionArrow, 90f, .65f).setEase (LeanTweenType.easeInCubic).setIgnoreTimeScale (true);
                        turnonAction(true);
					} else {
                        LeanTween.cancelAll(actionArrow);
						eventListener.myPlayer.GetComponent<Animator> ().speed = 1f;
                        hammerAngle(actionArrow.transform, true);
					}
				} else {
                    hammerAngle(actionArrow.transform, false);
					eventListener.myPlayer.GetComponent<Animator> ().speed = 1f;
				}
                }
                // These flags and "hammering" are set on every hammer press and release, inside
                // the "Ham" state or not.
                eventListener.throwingShot = false;
                eventListener.throwPowerOff = true;
                eventListener.myPlayer.GetComponent<Animator> ().SetBool ("hammering", true);
			    break;
            case "javelin":
                // Javelin input is ignored while actionOff is set, or while the athlete's z is
                // above -19438.6. A press starts the meter only if the angle is not already
                // locked.
                if (actionOff==true) {
                    return;
                }

                if(eventListener.myPlayer.transform.position.z > -19438.6f){
                    return;
                }
                if(actionBool == true && completedAction == false){
                    eventListener.myPlayer.GetComponent<Animator>().speed = 0f;
                    LeanTween.rotateZ(actionArrow, 90f, .65f).setEase(LeanTweenType.easeInCubic).setIgnoreTimeScale(true);
                    eventListener.throwPowerOff = true;
                } else {
                    // A release, or any press after the lock, locks the angle. The hold buttons go
                    // unclickable, the animation resumes, throwAngle publishes the arrow, and the
                    // readout shows the angle rounded to whole degrees, so 47.6 shows "48°".
                    completedAction = true;
                            ActionOne.GetComponent<Image> ().raycastTarget = false;
                            ActionTwo.GetComponent<Image> ().raycastTarget = false;
                    LeanTween.cancelAll(actionArrow);
                    eventListener.myPlayer.GetComponent<Animator>().speed = 1f;
                    throwAngle(actionArrow.transform);
                    degreesGO.transform.GetChild(0).GetComponent<Text>().text = (actionArrow.transform.localEulerAngles.z).ToString("f0") + "°";
                }

                break;
            case "longjump":
                if (actionOff==true) {
                    return;
                }

                // Long jump uses its own z threshold, -19537.5, before input counts.
                if(eventListener.myPlayer.transform.position.z > -19537.5f){
                    return;
                }
                
                if(actionBool == true && completedAction == false){
                    // The press first triggers the takeoff animation and then freezes it while the
                    // meter rises.
                    doLongJump();
                    eventListener.myPlayer.GetComponent<Animator>().speed = 0f;
                    LeanTween.rotateZ(actionArrow, 90f, .65f).setEase(LeanTweenType.easeInCubic).setIgnoreTimeScale(true);
                    eventListener.throwingShot = true;
                } else {
                    completedAction = true;
                    ActionOne.GetComponent<Image> ().raycastTarget = false;
                    ActionTwo.GetComponent<Image> ().raycastTarget = false;
                    LeanTween.cancelAll(actionArrow);
                    eventListener.myPlayer.GetComponent<Animator>().speed = 1f;
                    jumpAngle(actionArrow.transform);
                    degreesGO.transform.GetChild(0).GetComponent<Text>().text = (actionArrow.transform.localEulerAngles.z).ToString("f0") + "°";
                }
                    
                break;
            case "110m":
                // Every press and every release on the hurdles starts its own doJump.
                StartCoroutine(doJump());
                break;
            case "highjump":
                // The jump starts only from the "Running" state. After that, presses only change
                // isAction, which HJUpdate reads to push over the bar.
                if(eventListener.myPlayer != null){
                    if(eventListener.myPlayer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Running")){
                        eventListener.myPlayer.GetComponent<Animator>().SetBool ("highjumping", true);
                        eventListener.throwingShot = true;
                    }
                }
                break;
            case "shotput":
                // Shot put and discus raise the meter without freezing the animator. The release
                // raises no angle event; the angle is available through the static myArrowDirect.
                if (actionBool == true && completedAction == false) {
                    LeanTween.rotateZ (actionArrow, 90f, .65f).setEase (LeanTweenType.easeInCubic).setIgnoreTimeScale (true);
                } else {
                    completedAction = true;
                            ActionOne.GetComponent<Image> ().raycastTarget = false;
                            ActionTwo.GetComponent<Image> ().raycastTarget = false;
                    LeanTween.cancel (actionArrow);
                    degreesGO.transform.GetChild(0).GetComponent<Text>().text = (actionArrow.transform.localEulerAngles.z).ToString("f0") + "°";
                }
                break;
            case "discus":
                if (actionBool == true && completedAction == false) {
                    LeanTween.rotateZ (actionArrow, 90f, .65f).setEase (LeanTweenType.easeInCubic).setIgnoreTimeScale (true);
                } else {
                    completedAction = true;
                            ActionOne.GetComponent<Image> ().raycastTarget = false;
                            ActionTwo.GetComponent<Image> ().raycastTarget = false;
                    LeanTween.cancel (actionArrow);
                    degreesGO.transform.GetChild(0).GetComponent<Text>().text = (actionArrow.transform.localEulerAngles.z).ToString("f0") + "°";
                }
                break;
                }
	}

    /// <summary>
    /// Holds Jump_b for one frame and then clears it, so each call gives a single jump trigger.
    /// </summary>
    IEnumerator doJump() {
        eventListener.myPlayer.GetComponent<Animator>().SetBool ("Jump_b", true);
        yield return new WaitForEndOfFrame();
        eventListener.myPlayer.GetComponent<Animator>().SetBool ("Jump_b", false);
    }

    void doLongJump() {
        eventListener.myPlayer.GetComponent<Animator>().SetBool ("longjump", true);
    }

    bool HJFalls = false;

    /// <summary>
    /// Raised by the athlete's highJumpFall event. It tweens HJHeight from the takeoff height down
    /// to 15.2 over 2 s with ease-in quad, through updateHJHeight. From 19.9, for example, the
    /// jumper drops 4.7 units. HJFalls switches HJUpdate to the landing branch.
    /// </summary>
    public void HJFalling(bool HJFall) {
        HJFalls = true;
        LeanTween.value(gameObject, updateHJHeight, HJjumpHeight, 15.2f, 2f).setEase(LeanTweenType.easeInQuad);
    }
    
    /// <summary>
    /// LeanTween.cancelAll with no arguments cancels every running tween, not only the fall: the
    /// arrow meter, readout and round banner stop too.
    /// </summary>
    public static void cancelHJFall() {
        LeanTween.cancelAll ();
    }

    float mouseSpeed = 0f;

    public float shotdiscDiff;
    public float hammerDiff;
    public float javDiff;
    bool initShotDisc = false;
    float myTime = 0f;
    float jumpHJFloat = 0f;
    /// <summary>
    /// Runs every frame from Update and drives the high jump body directly.
    /// </summary>
    void HJUpdate() {
        if (HJFalls == true) {
            // Above y 15.6, the landing eases the jumper's rotation toward yaw 271.9987 and eases
            // the animator float finishJumpFloat toward 2.4.
            if (eventListener.myPlayer.transform.position.y > 15.6f) {
                eventListener.myPlayer.transform.eulerAngles = Vector3.Lerp (eventListener.myPlayer.transform.eulerAngles, new Vector3 (0f, 271.9987f, 0f), Time.deltaTime * 1f);
                jumpHJFloat = Mathf.Lerp(jumpHJFloat, 2.4f, Time.deltaTime * 2f);
                eventListener.myPlayer.GetComponent<Animator>().SetFloat("finishJumpFloat", jumpHJFloat);
            }
        } else {
            if (eventListener.myPlayer != null) {
                if (eventListener.myPlayer.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("HighJumpTO")) {
                    // The target is 16.5 × (1 + 2.2 × (playerSpeed − 11) / 10.667). At speed 11 it
                    // is 16.5, at 12 about 19.9, and at 16.333 it reaches 34.65, which the clamp
                    // cuts to 23.5. HJjumpHeight starts at 0, so the clamp lifts it to 16.5 on the
                    // first frame.
                    HJjumpHeight = Mathf.Lerp (HJjumpHeight, 16.5f * (1f + 2.2f * (eventListener.playerSpeed - 11f) / 10.667f), Time.deltaTime * .85f);
                    HJjumpHeight = Mathf.Clamp (HJjumpHeight, 16.5f, 23.5f);
                    eventListener.myPlayer.transform.position = new Vector3 (eventListener.myPlayer.transform.position.x, HJjumpHeight, eventListener.myPlayer.transform.position.z);
                    HJHeight = HJjumpHeight;
                }
            }
        }

       // In "HighJumpTO" or "HighJumpComplete", holding action eases the x step toward 0.12 until
       // x reaches 2233.1 and toward 0 after that. Without the hold it eases to 0 at rate 3
       // instead of 6.5. MovePosition pins y to HJHeight, and the collider centre follows the
       // animator float "colliderCenter".
       if (mycurrentLevelString == "highjump") {
            if (eventListener.myPlayer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("HighJumpTO") || eventListener.myPlayer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("HighJumpComplete")) {
                if(isAction == true){
                    if(eventListener.myPlayer.transform.position.x < 2233.1f){
                        HJXaxis = Mathf.Lerp (HJXaxis, 0.12f, Time.deltaTime * 6.5f);
                    } else {
                        HJXaxis = Mathf.Lerp (HJXaxis, 0f, Time.deltaTime * 6.5f);
                    }
                } else {
                    HJXaxis = Mathf.Lerp (HJXaxis, 0f, Time.deltaTime * 3f);
                }
                eventListener.myPlayer.GetComponent<Rigidbody>().MovePosition(new Vector3(eventListener.myPlayer.transform.position.x + HJXaxis, HJHeight, eventListener.myPlayer.transform.position.z));
                eventListener.myPlayer.GetComponent<CapsuleCollider>().center = new Vector3(0f, eventListener.myPlayer.GetComponent<Animator>().GetFloat("colliderCenter"), 0f);
            }
        }

        // While the meter is held in shot put or discus, the static arrow handle is refreshed each
        // frame.
        if(isAction == true && completedAction == false){
            if(mycurrentLevelString == "shotput" || mycurrentLevelString == "discus"){
                myArrowDirect = actionArrow.transform;
            }
        }
    }

    /// <summary>
    /// The setters below parse text from UI input and store the result in prefs. float.TryParse
    /// sets its out value to 0 when parsing fails, so text that isn't a number stores 0.
    /// </summary>
    public void setActionSpeed(string mySpdd) {
        float myspd;
        float.TryParse(mySpdd, out myspd);
        actionSpeed = myspd;
        PlayerPrefs.SetFloat("ActionSpeed", myspd);
    }

    public void runSpeed(string mySpdd) {
        float myspd;
        float.TryParse(mySpdd, out myspd);
        PlayerPrefs.SetFloat("RunSpeed", myspd);
    }

    public void setHammerDiff(string mySpdd) {
        // The parse writes straight into the field, so hammerDiff also becomes 0 on failure;
        // setShotDiscDiff and adjustJav do the same with their fields.
        float.TryParse(mySpdd, out hammerDiff);
        PlayerPrefs.SetFloat("HammerDiff", hammerDiff);
    }

        public void setShotDiscDiff(string mySpdd) {
        float.TryParse(mySpdd, out shotdiscDiff);
        PlayerPrefs.SetFloat("ShotDiscDiff", shotdiscDiff);
    }

        public void setShotSpeed(string mySpdd) {
        float myspd;
        float.TryParse(mySpdd, out myspd);
        PlayerPrefs.SetFloat("ShotSpeed", myspd);
    }

            public void setDiscSpeed(string mySpdd) {
        float myspd;
        float.TryParse(mySpdd, out myspd);
       PlayerPrefs.SetFloat("DiscSpeed", myspd);
    }

        public void setLJSpeed(string mySpdd) {
        float myspd;
        float.TryParse(mySpdd, out myspd);
         PlayerPrefs.SetFloat("LJSpeed", myspd);
    }

        public void setJavSpeed(string mySpdd) {
        float myspd;
        float.TryParse(mySpdd, out myspd);
       PlayerPrefs.SetFloat("JavSpeed", myspd);
    }

    public void adjustJav(string jav) {
        float.TryParse(jav, out javDiff);
        PlayerPrefs.SetFloat("javPower", javDiff);
    }

    public void adjustLJ(string lj) {
        float myljPower;
        float.TryParse(lj, out myljPower);
        PlayerPrefs.SetFloat("ljPower", myljPower);
    }

    bool preStartRace = false;
    bool falseStart = false;
    /// <summary>
    /// Starter countdown with random gaps: 1.5 to 2.5 s to the mark text, 1 to 1.5 s to the set
    /// text, 1 to 2 s to go. The gun fires 3.5 to 6 s after the start. While preStartRace is true,
    /// myControls treats a run tap as a false start. Each localized string is used unless it is
    /// empty; otherwise the English text is shown.
    /// </summary>
    IEnumerator startRace() {
        preStartRace = true;
        yield return new WaitForSeconds (UnityEngine.Random.Range (1.5f, 2.5f));
                if(SmartLocalization_Taltaren.mark != string.Empty){
            readysetstring (SmartLocalization_Taltaren.mark);
        } else {
            readysetstring("ON YOUR MARK");    
        }
        yield return new WaitForSeconds (UnityEngine.Random.Range (1f, 1.5f));
                if(SmartLocalization_Taltaren.getset != string.Empty){
            readysetstring (SmartLocalization_Taltaren.getset);
                    } else {
            readysetstring("SET");
        }
        yield return new WaitForSeconds (UnityEngine.Random.Range (1f, 2f));
        if(SmartLocalization_Taltaren.go != string.Empty){
            readysetstring (SmartLocalization_Taltaren.go);
        } else {
            readysetstring("GO");
        }
        GetComponent<AudioSource>().PlayOneShot (gunshot, 1f);
        // After the gun the race start is published, and clearing preStartRace makes taps count as
        // running. The hold buttons are enabled and, outside practice, the crowd audio starts.
        if (mycurrentLevelString == "100m" || mycurrentLevelString == "110m") {
					startbool (true);
					preStartRace = false;
					turnonAction (true);
            if(practiceMode == false){
                crowdNoise.SendMessage("startFadeAudioCrowd100m", true);
            }
        }
        // The go text is cleared one second after the gun.
        yield return new WaitForSeconds (1f);
        readysetstring (string.Empty);
        }

   /// <summary>
   /// Relays the finish line's race end through startbool and makes the hold buttons unclickable.
   /// </summary>
   void endRace(bool mybool) {
        startbool (mybool); 
        ActionOne.GetComponent<Image>().raycastTarget = false;
        ActionTwo.GetComponent<Image>().raycastTarget = false;
    }

    	/// <summary>
    	/// Runs the high jump each frame, then the keyboard shortcuts: either Command key acts as a
    	/// run tap, the right arrow moves to the next event, and S republishes the score.
    	/// </summary>
    	void Update () {
        HJUpdate();

        if(Input.GetKeyUp(KeyCode.LeftCommand)){
            myControls(true);
        }
        if(Input.GetKeyUp(KeyCode.RightCommand)){
            myControls(true);
        }
        if(Input.GetKeyUp(KeyCode.RightArrow)){
            nextEvent(false);
        }
        if(Input.GetKeyUp(KeyCode.S)) {
            myScore(currentGameScore, PlayerPrefs.GetFloat("playerHighScore"));
        }

        // While the action is held, the readout follows the arrow's z in whole degrees, and
        // actionSound clicks as it rises.
        if(isAction == true) {
            degreeConvert = actionArrow.transform.localEulerAngles.z;
            degreeConvert = Mathf.Clamp(degreeConvert, 0f, 90f);
            degreesGO.transform.GetChild(0).GetComponent<Text>().text = actionArrow.transform.localEulerAngles.z.ToString("f0") + "°";
            actionSound();
        }
    }

    /// <summary>
    /// Run-tap handler; false does nothing. Each tap sends the event's speed pref through mySpeed.
    /// Field-event taps are ignored once eventListener.throwPowerOff is set, which actionState sets
    /// for javelin and hammer.
    /// </summary>
    public void myControls(bool action) {
        if(action == true) {
            switch(mycurrentLevelString){
                case "javelin":
                    if(eventListener.throwPowerOff == true){
                        return;
                    }
                    mySpeed(PlayerPrefs.GetFloat("JavSpeed"));
                    // The first tap from a standstill (Speed_f below 1) sets Speed_f to 1 so the
                    // athlete starts running.
                    if(eventListener.myPlayer.GetComponent<Animator>().GetFloat("Speed_f") < 1f){
                        eventListener.myPlayer.GetComponent<Animator>().SetFloat("Speed_f", 1f);
                    }
                    print("jav!");
                    break;
                case "hammer":
                break;
                case "discus":
                    mySpeed(PlayerPrefs.GetFloat("DiscSpeed"));
                    // Only the first tap of an attempt notifies eventListen; initShotDisc blocks
                    // repeats until resetSettings or nextEvent clears it.
                    if(initShotDisc == false){
                        initShotDisc = true;
                        eventListen.SendMessage("clickListenShotDisc");
                    }
                break;
                case "shotput":
                    mySpeed(PlayerPrefs.GetFloat("ShotSpeed"));
                    if(initShotDisc == false){
                        initShotDisc = true;
                        eventListen.SendMessage("clickListenShotDisc");
                    }
                break;
                case "100m":
                     mySpeed(PlayerPrefs.GetFloat("ActionSpeed"));
                    // A tap before the gun is a false start. It stops the countdown, shows FALSE
                    // START and plays the gun. Outside practice it counts the false start and
                    // marks it with qualColor 1, then falseStarted decides what happens.
                    if (preStartRace == true) {
                        preStartRace = false;
                        StopAllCoroutines ();
                        readysetstring ("FALSE START");
                        GetComponent<AudioSource>().PlayOneShot (gunshot, 1f);

                        if (practiceMode == false) {
                            falseCount++;
                            falseStartCountFunc (falseCount, 1, false);
                        }

                        StartCoroutine (falseStarted ());
                        };
                break;
                case "110m":
                    mySpeed(PlayerPrefs.GetFloat("ActionSpeed"));
                	if (preStartRace == true) {
                        preStartRace = false;
                        StopAllCoroutines ();
                        readysetstring ("FALSE START");
                        GetComponent<AudioSource>().PlayOneShot (gunshot, 1f);

                        if (practiceMode == false) {
                            falseCount++;
                            falseStartCountFunc (falseCount, 1, false);
                        }
                        StartCoroutine (falseStarted ());
                	};
                break;
            case "longjump":
                if(eventListener.throwPowerOff == true){
                        return;
                }
                print("doing longjump run");
                mySpeed(PlayerPrefs.GetFloat("LJSpeed"));
                if(eventListener.myPlayer.GetComponent<Animator>().GetFloat("Speed_f") < 1f){
                    eventListener.myPlayer.GetComponent<Animator>().SetFloat("Speed_f", 1f);
                }
            break;
            case "highjump":
                if(eventListener.throwPowerOff == true){
                    return;
                }
                // Each high jump tap sends 2.5 × the javelin speed pref. The first tap from a
                // standstill hides HJControls, starts the run, sends the plain speed and frees X
                // and Y position. Clearing bits with &= ~ keeps any other constraints.
                mySpeed(PlayerPrefs.GetFloat("JavSpeed") * 2.5f);
                if(eventListener.myPlayer.GetComponent<Animator>().GetFloat("Speed_f") < 1f){
                    HJControls.SetActive(false);
                    eventListener.myPlayer.GetComponent<Animator>().SetFloat("Speed_f", 1f);
                    mySpeed(PlayerPrefs.GetFloat("JavSpeed"));
                    eventListener.myPlayer.GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezePositionX;
                    eventListener.myPlayer.GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezePositionY;
                }
            break;
            default:
             break;
            }

            action = false;
        }
    }

    /// <summary>
    /// After 2 s, a falseCount of 0 (the first false start) or -1 (practice) restarts the same
    /// sprint. Outside practice the index is lowered by one so nextEvent's increment comes back to
    /// it. A falseCount of 1 ends the run: the event score is cleared, retryGame is raised and the
    /// settings are reset.
    /// </summary>
    IEnumerator falseStarted() {
        yield return new WaitForSeconds(2f);
        falseStart = true;
        if (falseCount <= 0) {             
            
            if(practiceMode == false){
                myEventlocal = myEventlocal - 1;
            }
            nextEvent(false);
            readysetstring(string.Empty);
            falseStart = false;
        } else {
            readysetstring(string.Empty);
            storeEventScore = 0f;
            retryGame(true, true, currentGameScore);
            myScore(currentGameScore, PlayerPrefs.GetFloat("playerHighScore"));
            resetSettings();
        }
    }

		/// <summary>
		/// Mark for the current event, set by qualifyTime. Field marks are metres the result must
		/// reach; sprint marks are seconds the time must beat.
		/// </summary>
		private float qualifyingRequirement = 0f;

		/// <summary>
		/// The parameter hides the field of the same name, and the mark depends only on
		/// masterLevel: round 0, round 1, or any later round. It is published with two decimals and
		/// a unit, so javelin in round 1 gives "80.00m". Practice field events use 0, so any mark
		/// qualifies. The sprints have no practice branch and keep their round mark.
		/// </summary>
		public void qualifyTime(string mycurrentLevelString, int currentLvl) {
		switch (mycurrentLevelString)
		{
		case "highjump":
                if(practiceMode){
                    qualifyingRequirement = 0f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
                } else {
				if(masterLevel == 0){
                    qualifyingRequirement = 1.8f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
				}
				if(masterLevel == 1){
                    qualifyingRequirement = 2.2f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
				}
				if(masterLevel > 1){
                    qualifyingRequirement = 2.4f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
				}
                }
				break;
		case "longjump":
                if(practiceMode){
                    qualifyingRequirement = 0f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
                } else {
				if(masterLevel == 0){
                    qualifyingRequirement = 6f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
				}
				if(masterLevel == 1){
                    qualifyingRequirement = 7.5f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
				}
				if(masterLevel > 1){
                    qualifyingRequirement = 8.5f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
				}
			}break;
		case "javelin":
                if(practiceMode){
                    qualifyingRequirement = 0f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
                } else {
				if(masterLevel == 0){
                    qualifyingRequirement = 65f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
				}
				if(masterLevel == 1){
                    qualifyingRequirement = 80f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
				}
				if(masterLevel > 1){
                    qualifyingRequirement = 90f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
				}
                }
				break;
		case "hammer":
                if(practiceMode){
                    qualifyingRequirement = 0f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
                } else {
				if(masterLevel == 0){
                    qualifyingRequirement = 65f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
				}
				if(masterLevel == 1){
                    qualifyingRequirement = 75f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
				}
				if(masterLevel > 1){
                    qualifyingRequirement = 90f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
				}
                }
				break;
		case "discus":
                if(practiceMode){
                    qualifyingRequirement = 0f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
                } else {
				if(masterLevel == 0){
                    qualifyingRequirement = 50f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
				}
				if(masterLevel == 1){
                    qualifyingRequirement = 60f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
				}
				if(masterLevel > 1){
                    qualifyingRequirement = 70f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
				}
                }
				break;
		case "shotput":
                if(practiceMode){
                    qualifyingRequirement = 0f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
                } else {
				if(masterLevel == 0){
                    qualifyingRequirement = 17f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
				}
				if(masterLevel == 1){
                    qualifyingRequirement = 20f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
				}
				if(masterLevel > 1){
                    qualifyingRequirement = 22f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "m");
				}
                }
				break;
		// Sprint marks get faster with rounds: the 100m needs under 15, then 12, then 10 seconds.
		case "100m":
				if(masterLevel == 0){
                    qualifyingRequirement = 15f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "s");
				}
				if(masterLevel == 1){
                    qualifyingRequirement = 12f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "s");
				}
				if(masterLevel > 1){
                    qualifyingRequirement = 10f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "s");
				}
				break;
		case "110m":
				if(masterLevel == 0){
                    qualifyingRequirement = 16.5f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "s");
				}
				if(masterLevel == 1){
                    qualifyingRequirement = 14.5f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "s");
				}
				if(masterLevel > 1){
                    qualifyingRequirement = 12.5f;
                    thisQualFunc(qualifyingRequirement.ToString("f2") + "s");
				}
				break;
		}
	}

	/// <summary>
	/// Result handler for finish line and foul events. Field events go to receivingThrowEvent;
	/// sprints are judged here. A time at or above the mark ends the run with scoring and the retry
	/// screen. A faster time is scored, and the next event follows 2 s later. For example, in round
	/// 0 the 100m qualifies at 14.2 s but fails at 15.0 s. In practice, both outcomes restart
	/// through practiceGame.
	/// </summary>
	public void  didQualify(float qualify){
		switch (mycurrentLevelString)
		{

		case "highjump":
                print(qualify);
                receivingThrowEvent(qualify);
			break;
		case "longjump":
                print(qualify);
                receivingThrowEvent(qualify);
			break;
		case "javelin":
                print(qualify);
                receivingThrowEvent(qualify);
			break;
		case "hammer":
                receivingThrowEvent(qualify);
			break;
		case "discus":
                receivingThrowEvent(qualify);
			break;
		case "shotput":
                receivingThrowEvent(qualify);
			break;
		case "100m":
				if(qualify >= qualifyingRequirement){
                    if(practiceMode){
                        practiceGame(practiceString);    
                    } else {
                        scoring(false, qualify);
                        retryGame(true, true, currentGameScore);
                        resetSettings();
                    }
				} else {
                    if(practiceMode){
                        practiceGame(practiceString);    
                    } else {
                        StartCoroutine(qualAnimation());
                        scoring(true, qualify);
				        StartCoroutine (qualifyNextLevelRun ());
                    }
				}
				break;
		case "110m":
				if(qualify >= qualifyingRequirement){
                    if(practiceMode){
                        practiceGame(practiceString);    
                    } else {
                        scoring(false, qualify);
                        retryGame(true, true, currentGameScore);
                        resetSettings();
                    }
				} else {
                    if(practiceMode){
                        practiceGame(practiceString);    
                    } else {
                        StartCoroutine(qualAnimation());
                        scoring(true, qualify);
                        StartCoroutine (qualifyNextLevelRun ());
                    }
				}
			break;
		}
	}

	/// <summary>
	/// Worked example, long jump round 0 (mark 6) with 5.8, 6.2 and 5.9. Attempt 0 is a miss,
	/// marked (0,1). Attempt 1 qualifies: the animation plays and it is marked (1,2). Attempt 2 is
	/// a miss, marked (2,1), but qualification is latched. As the third attempt, it scores the best
	/// mark 6.2 (about 2066.7 points) and moves to the next event.
	/// </summary>
	void receivingThrowEvent(float qualify) {
		
		throwAttempt++;

        // Shows the attempt's mark with two decimals and "M".
        readysetstring(qualify.ToString("f2") + "M");
        
            if (storeBestEffort < qualify) {
                storeBestEffort = qualify;
            }


		if(qualify < qualifyingRequirement){
            // Attempts past index 2 no longer update the marker.
            if(throwAttempt > 2){
                //do nothing
            } else {
                falseStartCountFunc(throwAttempt, 1, false);
            }
		} else {
            if(throwAttempt > 2){
            } else {
                if(didPlayerQualify == false){
                    if(practiceMode == false){
                        StartCoroutine(qualAnimation());
                    }
                }
                didPlayerQualify = true;
                falseStartCountFunc(throwAttempt, 2, false);
            }
            if(practiceMode == false){
                crowdNoise.SendMessage("startFadeAudioCrowd", true);
            }
		}

		// Attempts 0 and 1 reset after 2 s for another try. The third attempt settles the event
		// using the best mark. A qualified player is scored and advanced; otherwise the best mark
		// is scored and the run ends.
		if (throwAttempt < 2) {
			StartCoroutine (restartLevelMoreTries());
		} else {
            
            if(didPlayerQualify == false){
                if(throwAttempt > 1){
                    scoring(false, storeBestEffort);
    	   			retryGame(true, true, currentGameScore);
                    resetSettings();
                    storeBestEffort = 0f;
                }
			} else {
    				scoring(true, storeBestEffort);
    				storeBestEffort = 0f;
                    StartCoroutine (qualifyNextLevel());
			}
		}
        // The arrow goes back to 0° for the next attempt.
        actionArrow.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
    }

    public GameObject QualifiedTXT;

    /// <summary>
    /// After 0.75 s, QualifiedTXT pops to full size over 0.35 s and shrinks back to 0 after a 0.5 s
    /// delay. Both tweens ignore time scale. The main camera's first child is also activated.
    /// </summary>
    IEnumerator qualAnimation() {
        yield return new WaitForSeconds(.75f);
        LeanTween.scale(QualifiedTXT, new Vector3(1f, 1f, 1f), .35f).setEase(LeanTweenType.easeOutElastic).setIgnoreTimeScale(true);
        LeanTween.scale(QualifiedTXT, new Vector3(0f, 0f, 0f), .25f).setEase(LeanTweenType.easeInCirc).setIgnoreTimeScale(true).setDelay(.5f);
        Camera.main.transform.GetChild(0).gameObject.SetActive(true);
    }

	IEnumerator restartLevelMoreTries() {
        yield return new WaitForSeconds (2f);
		resetSettings ();
	}

    /// <summary>
    /// Removes every object tagged "implement"; Unity's Destroy takes effect at the end of the
    /// frame.
    /// </summary>
    public void destroyImplements() {
        GameObject[] implements = GameObject.FindGameObjectsWithTag("implement");

        if (implements == null) {
            return;
        }

        foreach (GameObject obj in implements) {
            Destroy(obj);
        }
    }

    /// <summary>
    /// Same clean-up for objects tagged "implementHit".
    /// </summary>
    public void destroyMarks() {
        GameObject[] marks = GameObject.FindGameObjectsWithTag("implementHit");

        if (marks == null) {
            return;
        }

        foreach (GameObject obj in marks) {
            Destroy(obj);
        }
    }

    /// <summary>
    /// After 2 s, clears the long jump animator flags and the per-event attempt state, removes
    /// implements and advances to the next event.
    /// </summary>
    IEnumerator qualifyNextLevel() {
        yield return new WaitForSeconds(2f);
                    eventListener.myPlayer.GetComponent<Animator>().SetBool("longjump", false);
                    eventListener.myPlayer.GetComponent<Animator>().SetBool("longjumpland", false);
                actionOff = false;

                throwAttempt = -1;
                didPlayerQualify = false;
                falseStartCountFunc(0, 2, true);
                destroyImplements();
                initShotDisc = false;
                nextEvent(false);
                storeEventScore = 0f;
    }

    /// <summary>
    /// Marks a qualifying sprint with qualColor 2 at falseCount + 1; with no false start that is -1
    /// + 1 = 0. After 2 s it advances to the next event and clears the marker and counter.
    /// </summary>
    IEnumerator qualifyNextLevelRun() {
        falseCount++;
        falseStartCountFunc(falseCount, 2, false);
        yield return new WaitForSeconds (2f);
        destroyImplements();
        madeNextEvent = true;
        nextEvent(false);
        falseStartCountFunc(0, 2, true);
        falseCount = -1;
        storeEventScore = 0f;
        print("nextLevelrun");
    }

    public GameObject restartPause;

	/// <summary>
	/// Field points are 2000 × mark / base, and sprint points are 2000 × base / time. Highjump 2.0
	/// gives 2000 × 2.0 / 1.8 ≈ 2222.2, and a 12 s 100m gives 2000 × 14 / 12 ≈ 2333.3. Points go to
	/// the total and to earnedGems whether or not the player qualified. Practice scores nothing.
	/// </summary>
	private void scoring(bool didQual, float qual) {
        if(practiceMode == true){
            return;
        }
		switch (mycurrentLevelString)
		{

		case "highjump":
                    currentGameScore += (qual / 1.8f) * 2000;
                    storeEventScore = (qual / 1.8f) * 2000;
                PlayerPrefs.SetFloat("earnedGems", PlayerPrefs.GetFloat("earnedGems") + storeEventScore);
			break;
		case "longjump":
                    currentGameScore += (qual / 6f) * 2000;
                    storeEventScore = (qual / 6f) * 2000;
                PlayerPrefs.SetFloat("earnedGems", PlayerPrefs.GetFloat("earnedGems") + storeEventScore);
			break;
		case "javelin":
                    currentGameScore += (qual / 65f) * 2000;
                    storeEventScore = (qual / 65f) * 2000;
                PlayerPrefs.SetFloat("earnedGems", PlayerPrefs.GetFloat("earnedGems") + storeEventScore);
			break;
		case "hammer":
                    currentGameScore += (qual / 65f) * 2000;
                    storeEventScore = (qual / 65f) * 2000;
                PlayerPrefs.SetFloat("earnedGems", PlayerPrefs.GetFloat("earnedGems") + storeEventScore);
			break;
		case "discus":
                    currentGameScore += (qual / 50f) * 2000;
                    storeEventScore = (qual / 50f) * 2000;
                PlayerPrefs.SetFloat("earnedGems", PlayerPrefs.GetFloat("earnedGems") + storeEventScore);
			break;
		case "shotput":
                    currentGameScore += (qual / 17f) * 2000;
                    storeEventScore = (qual / 17f) * 2000;
                PlayerPrefs.SetFloat("earnedGems", PlayerPrefs.GetFloat("earnedGems") + storeEventScore);
			break;
		case "100m":
                    currentGameScore += (14f / qual) * 2000;
                    storeEventScore = (14f / qual) * 2000;
                PlayerPrefs.SetFloat("earnedGems", PlayerPrefs.GetFloat("earnedGems") + storeEventScore);
				break;
		case "110m":
                    currentGameScore += (16.5f / qual) * 2000;
                    storeEventScore = (16.5f / qual) * 2000;
                PlayerPrefs.SetFloat("earnedGems", PlayerPrefs.GetFloat("earnedGems") + storeEventScore);
				break;
		}
        // The high score pref only rises, and the total is then published with it.
        if(currentGameScore > PlayerPrefs.GetFloat("playerHighScore")){
            PlayerPrefs.SetFloat("playerHighScore", currentGameScore);
        }
        myScore(currentGameScore, PlayerPrefs.GetFloat("playerHighScore"));
	}

    private void updateScoreUI() { //Use to make sure failed score doesn't display in scoreboard.
        // For example, a total of 5000 whose last event scored 2000 drops to 3000, and earnedGems
        // drops by the same 2000.
        currentGameScore -= storeEventScore;
        PlayerPrefs.SetFloat("earnedGems", PlayerPrefs.GetFloat("earnedGems") - storeEventScore);
        myScore(currentGameScore, PlayerPrefs.GetFloat("playerHighScore"));
    }

	/// <summary>
	/// Resets between attempts and after a run ends. It clears implements and hit marks,
	/// republishes the event name, resets high jump and false-start state, lowers the readout and
	/// sets up the same control states nextEvent uses for the event.
	/// </summary>
	void resetSettings () {
        destroyImplements();

        if(practiceMode == true){
            eventListener.throwPowerOff = false;
            currentEventString(practiceString);
        } else {
            currentEventString(levels[myEventlocal]);
        }

        HJFalls = false;
        initShotDisc = false;
        HJHeight = 16.5f;
        HJjumpHeight = 0f;
        HJGrav = 0.5f;
        falseCount = -1;
        actionOff = false;

        destroyMarks();

        degreesGO.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -200f);
        degreesGO.transform.GetChild(0).GetComponent<Text>().text = "0°";

        if(mycurrentLevelString == "highjump") {
            HJControls.SetActive(true);
            ActionOne.GetComponent<Image>().raycastTarget = false;
            ActionTwo.GetComponent<Image>().raycastTarget = false;
        }

        if(mycurrentLevelString == "javelin") {
            ActionOne.GetComponent<Image>().raycastTarget = false;
            ActionTwo.GetComponent<Image>().raycastTarget = false;
        }

        if(mycurrentLevelString == "longjump") {
            ActionOne.GetComponent<Image>().raycastTarget = false;
            ActionTwo.GetComponent<Image>().raycastTarget = false;
        }           
            
            if(mycurrentLevelString == "hammer"){
            ActionOne.GetComponent<Image>().raycastTarget = true;
            ActionTwo.GetComponent<Image>().raycastTarget = true;
        } else {
            RunOne.SetActive(true);
            RunTwo.SetActive(true);
        }
	}

    /// <summary>
    /// LeanTween value callback for the fall tween. It only copies the value; ratio is not read.
    /// </summary>
    void updateHJHeight(float val, float ratio) {
        HJHeight = val;
	}
}
