/*
 * Runs the player's side of each athletics event. When the event controller announces an event, it
 * moves the camera, replaces the player character, spawns rivals or equipment, and resets the
 * shared speed and power meter. Input arrives as speed increments and start signals through
 * EventCreator's static events, which Awake subscribes to and OnDestroy removes. Every physics
 * step, eventFunctions turns the accumulated playerSpeed into a meter fill from 0 to 1, using a
 * per-event formula and decay, and for the sprints it also moves the runner. Shot put and discus
 * wait for a click, run a five-second countdown coroutine and then lock the power, which freezes
 * the meter and stops further speed input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using UnityEngine.UI;

/// <summary>
/// Its static members outlive the player objects that currentEventFunc destroys and recreates, so
/// their values carry over between events unless a case resets them.
/// </summary>
public class eventListener : MonoBehaviour {

	/// <summary>
	/// HighJumpLift checks these bounds before each 0.05 step, so a bound that is not a whole
	/// number of steps away can be passed by up to one step; for example, 2.38 with a maximum of
	/// 2.4 becomes 2.43.
	/// </summary>
	public float highjumpMax;
	public float highjumpMin;

	public GameObject cpuPos;
	public GameObject cpuRunner;
	public GameObject eventCreatorGO;
	/// <summary>
	/// Set by currentEventFunc for every event except the main menu; Update and eventFunctions skip
	/// their player work while it is null.
	/// </summary>
	public static GameObject myPlayer;

	public GameObject hurdles;
	public GameObject hurdlesStore;

	public GameObject HJGO;
	public GameObject HJStore;

	public Text mainEventTXT;

	public GameObject myPrefab;

	/// <summary>
	/// Effort added through speed() from EventCreator.mySpeed; eventFunctions clamps it, decays it
	/// and maps it to meterSize on every physics step.
	/// </summary>
	public static float playerSpeed;

	bool startmyRace;
	public Text startRaceUI;

	public Text qualifyUI;

	public Text currentScoreUI;
	public Text highScoreUI;

	public Text currentScoreUIGameover;
	public Text highScoreUIGameOver;

	public Text currentScoreUIScreenshot;
	public Text highScoreUIScreenshot;

	public GameObject CamPos;
	public GameObject PlayerPos;

	public float difficulty;
	/// <summary>
	/// Current event key, matched by the switch statements; it also names the children of CamPos
	/// and PlayerPos that place the camera and the player.
	/// </summary>
	public static string mEvent;

	GameObject myMeter;
	/// <summary>
	/// Meter fill from 0 to 1, written to the x scale of the object tagged playerPower; the decay
	/// rules read the value from the previous step.
	/// </summary>
	float meterSize;
	public GameObject myHand;

	public static Animator myAnimator;

	/// <summary>
	/// While true, speed() ignores input and the throw and jump cases of eventFunctions stop
	/// updating; throwingEventStart sets it when the power locks.
	/// </summary>
	public static bool throwPowerOff;
	GameObject ikObject;
	/// <summary>
	/// Set together with throwPowerOff when the throw countdown ends; the hammer, long jump and
	/// high jump cases also stop on it.
	/// </summary>
	public static bool throwingShot;

	/// <summary>
	/// Last value received by tweenOnUpdateCallBack; finishthrowAnim turns it into a normalised
	/// animation time.
	/// </summary>
	float restofThrow;

	bool isJumping;
	/// <summary>
	/// World distance the bar object moves for each 0.05 change of HJHeightFLT.
	/// </summary>
	public float HJHeightAdj;

	/// <summary>
	/// Current high-jump bar height; HJHeightFunc subscribers are told each new value.
	/// </summary>
	public static float HJHeightFLT;
	public delegate void HJHeightHandler(float HJHeight);
	public static event HJHeightHandler HJHeightFunc;

	/// <summary>
	/// Lets clickListenShotDisc start the countdown only once per shot put or discus setup; those
	/// setups clear it again.
	/// </summary>
	public static bool initShotDisc;
	float currentBodyHeight;

	/// <summary>
	/// Each subscription here has a matching removal in OnDestroy, so the controller stops calling
	/// a destroyed listener.
	/// </summary>
	void Awake () {
		mainEventTXT.text = "Main Menu";
		EventCreator.mySpeed += speed;
		EventCreator.startbool += raceStarting;
		EventCreator.readysetstring += UIRace;
		EventCreator.currentEventString += currentEventFunc;

		EventCreator.thisQualFunc += setQualifyUIString;
		EventCreator.myScore += setScoreUIString;
	}

	void OnDestroy () {
		EventCreator.mySpeed -= speed;
		EventCreator.startbool -= raceStarting;
		EventCreator.readysetstring -= UIRace;
		EventCreator.currentEventString -= currentEventFunc;

		EventCreator.thisQualFunc -= setQualifyUIString;
		EventCreator.myScore -= setScoreUIString;
	}

	/// <summary>
	/// Moves the bar one 0.05 step while it is inside the bounds, announces the new height and
	/// shifts the bar object (HJStore's first child) by HJHeightAdj to match. Example: at 2.2 with
	/// a maximum of 2.5, pressing up gives 2.25 and raises the bar by one HJHeightAdj.
	/// </summary>
	public void HighJumpLift(bool up) {
		if (up) {
			if (HJHeightFLT < highjumpMax) {
				HJHeightFLT += 0.05f;

				HJHeightFunc (HJHeightFLT);

				HJStore.transform.GetChild (0).position = new Vector3 (HJStore.transform.GetChild (0).position.x, HJStore.transform.GetChild (0).position.y + HJHeightAdj, HJStore.transform.GetChild (0).position.z);
			}
		} else {
			if (HJHeightFLT > highjumpMin) {
				HJHeightFLT -= 0.05f;

				HJHeightFunc (HJHeightFLT);

				HJStore.transform.GetChild (0).position = new Vector3 (HJStore.transform.GetChild (0).position.x, HJStore.transform.GetChild (0).position.y - HJHeightAdj, HJStore.transform.GetChild (0).position.z);

			}
		}
	}

	/// <summary>
	/// Handler for EventCreator.currentEventString. The camera is placed before the early main-menu
	/// return, so the menu gets its view too, and the old player is destroyed before a new one is
	/// spawned at the PlayerPos child with the same name.
	/// </summary>
	void currentEventFunc(string myEventString) {
		mEvent = myEventString;

		setCamPosEuler ();

		if (myPlayer != null) {
			// The static reference only shows that a player exists; the object destroyed is the
			// one carrying the Player tag.
			myPlayer = GameObject.FindGameObjectWithTag ("Player");
			Destroy (myPlayer);
		}

		if (mEvent == "mainmenu") {
			destroyCPURunners ();
		}

		// The main menu spawns no player: it resets the title, view and start text here, and
		// nothing after this point runs for it.
		if (myEventString == "mainmenu") {
			mainEventTXT.text = "Main Menu";
			throwPowerOff = false;
			Camera.main.fieldOfView = 60f;
			startRaceUI.text = string.Empty;
			return;
		}
		myPlayer = (GameObject)Instantiate (myPrefab, PlayerPos.transform.FindChild (myEventString).position, Quaternion.Euler(PlayerPos.transform.FindChild (myEventString).eulerAngles));
		// The bone path must match the player prefab's hierarchy; the throwing cases show hand
		// children 0 to 3 for shot put, discus, hammer and javelin.
		myHand = myPlayer.transform.Find ("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Right_jnt/LowerArm_Right_jnt/Hand_Right_jnt").gameObject;
		myMeter = GameObject.FindGameObjectWithTag ("playerPower");

		myAnimator = myPlayer.GetComponent<Animator> ();
		ikObject = myPlayer.transform.Find ("Root_jnt/ikLimb").gameObject;

		// Hurdles only stay for the 110m, unless its rivals and their hurdles are spawned again;
		// every other event clears them.
		if (mEvent != "110m" || (EventCreator.falseCount == -1 && EventCreator.practiceMode == false)) {
			GameObject[] hurdlesArray = GameObject.FindGameObjectsWithTag ("Hurdles");

			if (hurdlesArray != null) {

				foreach (GameObject hurdle in hurdlesArray) {
					Destroy (hurdle);
				}
			}
		}

		switch (mEvent) {

		case "110m":
			// When falseCount is -1 outside practice mode, each child of cpuPos gets a fresh rival
			// and a lane of hurdles at that child's x, and the rival is told to use them.
			if (EventCreator.falseCount == -1 && EventCreator.practiceMode == false) {
				destroyCPURunners ();

				for (int i = 0; i < cpuPos.transform.childCount; i++) {
					GameObject cpuRunnerClone = (GameObject)Instantiate (cpuRunner, cpuPos.transform.GetChild(i).position, Quaternion.Euler (cpuPos.transform.GetChild (i).eulerAngles));
					Instantiate (hurdles, new Vector3 (cpuPos.transform.GetChild (i).position.x, 17.11f, -19501.2f), Quaternion.identity);
					cpuRunnerClone.SendMessage ("myHurdles");
				}

			}
			mainEventTXT.text = SmartLocalization_Taltaren.hurdles;
			throwPowerOff = false;

			// The player's own hurdles are replaced rather than added, so repeated 110m setups
			// keep a single set.
			if (hurdlesStore != null) {
				Destroy (hurdlesStore);
			}
			hurdlesStore = (GameObject)Instantiate (hurdles, new Vector3 (2166.88f, 17.11f, -19501.2f), Quaternion.identity);
			ikObject.SetActive (false);

			// Each case stops this component's coroutines first, so a countdown left from an
			// earlier throw cannot lock the power in the new event.
			StopAllCoroutines ();
			playerSpeed = 0;
			meterSize = 0;
			myMeter = GameObject.FindGameObjectWithTag ("playerPower");
			myMeter.transform.localScale = new Vector3 (meterSize, myMeter.transform.localScale.y, myMeter.transform.localScale.z);

			startmyRace = false;
			Camera.main.SendMessage ("myTarget", myPlayer);
			Camera.main.fieldOfView = 60f;
			// The collider stays solid here and in the high jump, while the other events make it a
			// trigger.
			myPlayer.GetComponent<CapsuleCollider>().isTrigger = false;
			break;

			//Throwing Events

		case "javelin":
			destroyCPURunners ();

			mainEventTXT.text = SmartLocalization_Taltaren.javelin;

			ikObject.SetActive (true);

			StopAllCoroutines ();
			throwPowerOff = false;
			playerSpeed = 0;
			meterSize = 0;
			myMeter = GameObject.FindGameObjectWithTag ("playerPower");
			myMeter.transform.localScale = new Vector3 (meterSize, myMeter.transform.localScale.y, myMeter.transform.localScale.z);

			myPlayer.GetComponent<Animator> ().speed = 1.5f;

			startRaceUI.text = string.Empty;

			myHand.transform.GetChild (3).GetComponent<MeshRenderer> ().enabled = true;
			startmyRace = false;
			Camera.main.SendMessage ("myTarget", myPlayer);
			Camera.main.fieldOfView = 60f;

			myPlayer.GetComponent<CapsuleCollider>().isTrigger = true;



			break;

		case "hammer":
			destroyCPURunners ();

			mainEventTXT.text = SmartLocalization_Taltaren.hammer;
			ikObject.SetActive (false);

			StopAllCoroutines ();
			throwPowerOff = false;
			// Starting at 0.5 puts the hammer meter exactly at zero, because eventFunctions maps
			// speed 0.5 to an empty meter and 1.0 to a full one.
			playerSpeed = 0.5f;
			meterSize = 0;
			myMeter = GameObject.FindGameObjectWithTag ("playerPower");
			myMeter.transform.localScale = new Vector3 (meterSize, myMeter.transform.localScale.y, myMeter.transform.localScale.z);

			startRaceUI.text = string.Empty;

			startmyRace = false;
			myHand.transform.GetChild (2).GetComponent<MeshRenderer> ().enabled = true;
			myPlayer.GetComponent<Animator> ().SetBool ("hammerIdle", true);
			Camera.main.SendMessage ("myTarget", myPlayer);
			Camera.main.fieldOfView = 60f;

			myPlayer.GetComponent<CapsuleCollider>().isTrigger = true;
			break;

		case "discus":
			destroyCPURunners ();

			// Clearing this lets the next click start the countdown again.
			initShotDisc = false;

			mainEventTXT.text = SmartLocalization_Taltaren.discus;
			ikObject.SetActive (false);
			StopAllCoroutines ();
			throwPowerOff = false;
			playerSpeed = 0;
			meterSize = 0;
			myMeter = GameObject.FindGameObjectWithTag ("playerPower");
			myMeter.transform.localScale = new Vector3 (meterSize, myMeter.transform.localScale.y, myMeter.transform.localScale.z);

			startRaceUI.text = string.Empty;
			startmyRace = false;
			myHand.transform.GetChild (1).GetComponent<MeshRenderer> ().enabled = true;
			Camera.main.SendMessage ("myTarget", myPlayer);
			Camera.main.fieldOfView = 35f;

			myPlayer.GetComponent<CapsuleCollider>().isTrigger = true;

			print ("disc mode");
			break;

		case "shotput":
			destroyCPURunners ();
			initShotDisc = false;

			mainEventTXT.text = SmartLocalization_Taltaren.shotput;
			ikObject.SetActive (false);
			StopAllCoroutines ();
			throwPowerOff = false;
			playerSpeed = 0;
			meterSize = 0;
			myMeter = GameObject.FindGameObjectWithTag ("playerPower");
			myMeter.transform.localScale = new Vector3 (meterSize, myMeter.transform.localScale.y, myMeter.transform.localScale.z);

			startRaceUI.text = string.Empty;
			startmyRace = false;
			myPlayer.GetComponent<Animator> ().SetBool ("idlesp", true);
			myHand.transform.GetChild (0).GetComponent<MeshRenderer> ().enabled = true;
			Camera.main.fieldOfView = 40f;
			Camera.main.SendMessage ("myTarget", myPlayer);
			arrowFollow.newTarget (myPlayer);

			myPlayer.GetComponent<CapsuleCollider>().isTrigger = true;
			myPlayer.GetComponent<Animator> ().SetBool ("idlesp", true);

			break;

		case "100m":
			// Same respawn rule as the 110m, but without hurdles.
			if (EventCreator.falseCount == -1 && EventCreator.practiceMode == false) {
				destroyCPURunners ();

				for (int i = 0; i < cpuPos.transform.childCount; i++) {
					Instantiate (cpuRunner, cpuPos.transform.GetChild(i).position, Quaternion.Euler (cpuPos.transform.GetChild (i).eulerAngles));
				}

			}
			mainEventTXT.text = "100m";
			ikObject.SetActive (false);

			throwPowerOff = false;
			StopAllCoroutines ();
			playerSpeed = 0;
			meterSize = 0;
			myMeter = GameObject.FindGameObjectWithTag ("playerPower");
			myMeter.transform.localScale = new Vector3 (meterSize, myMeter.transform.localScale.y, myMeter.transform.localScale.z);
			startmyRace = false;
			Camera.main.SendMessage ("myTarget", myPlayer);
			Camera.main.fieldOfView = 60f;
			myPlayer.GetComponent<CapsuleCollider>().isTrigger = true;
			break;

		case "longjump":
			destroyCPURunners ();

			mainEventTXT.text = SmartLocalization_Taltaren.longjump;

			ikObject.SetActive (false);

			StopAllCoroutines ();
			throwingShot = false;
			throwPowerOff = false;
			playerSpeed = 0;
			playerSpeed = 0;
			meterSize = 0;

			startRaceUI.text = string.Empty;

			myMeter = GameObject.FindGameObjectWithTag ("playerPower");
			myMeter.transform.localScale = new Vector3 (meterSize, myMeter.transform.localScale.y, myMeter.transform.localScale.z);
			myPlayer.GetComponent<CapsuleCollider>().isTrigger = true;
			myPlayer.GetComponent<Animator> ().speed = 2f;
			Camera.main.SendMessage ("myTarget", myPlayer);
			Camera.main.fieldOfView = 60f;
			break;

		case "highjump":
			destroyCPURunners ();

			mainEventTXT.text = SmartLocalization_Taltaren.highjump;
			if (HJStore != null) {
				Destroy (HJStore);
			}
			
			// Any earlier bar set is destroyed first, so only one exists at a time.
			HJStore = (GameObject)Instantiate (HJGO, new Vector3 (2234.3f, 17.24f, -19584.65f), Quaternion.Euler(0f, -1.9709f, 0f));

			// Starting bar height depends on masterLevel; the prefab bar is raised by 8 or 12
			// HJHeightAdj steps of 0.05 so it matches 2.2 or 2.4.
			if (EventCreator.masterLevel == 0) {
				// Level 0 keeps the fresh prefab's bar position, which the step offsets below
				// place at 1.8: (2.2 - 1.8) / 0.05 = 8 steps.
				HJHeightFLT = 1.8f;
			}

			if (EventCreator.masterLevel == 1) {
				HJHeightFLT = 2.2f;
				HJStore.transform.GetChild (0).position = new Vector3 (HJStore.transform.GetChild (0).position.x, HJStore.transform.GetChild (0).position.y + (HJHeightAdj * 8), HJStore.transform.GetChild (0).position.z);
			}

			if (EventCreator.masterLevel > 1) {
				HJHeightFLT = 2.4f;
				HJStore.transform.GetChild (0).position = new Vector3 (HJStore.transform.GetChild (0).position.x, HJStore.transform.GetChild (0).position.y + (HJHeightAdj * 12), HJStore.transform.GetChild (0).position.z);
			}

			// Subscribers learn the starting height once here; later changes come from
			// HighJumpLift.
			HJHeightFunc (HJHeightFLT);

			ikObject.SetActive (false);

			StopAllCoroutines ();
			playerSpeed = 0;
			meterSize = 0;
			startRaceUI.text = string.Empty;
			throwingShot = false;
			throwPowerOff = false;
			myMeter = GameObject.FindGameObjectWithTag ("playerPower");
			myMeter.transform.localScale = new Vector3 (meterSize, myMeter.transform.localScale.y, myMeter.transform.localScale.z);
			myPlayer.GetComponent<CapsuleCollider>().isTrigger = false;
			myPlayer.GetComponent<Animator> ().speed = 1.85f;
			myPlayer.GetComponent<Rigidbody> ().mass = 500f;
			Camera.main.SendMessage ("myTarget", myPlayer);
			Camera.main.fieldOfView = 60f;
			break;

		case "mainmenu":
			print ("Incorrect intelligence level.");
			break;

		}

	}

	/// <summary>
	/// Shot put and discus countdown: shows 5 to 1 one second apart through UIThrow, then the
	/// power-lock text (localized, or the English fallback when the localized string is empty). It
	/// then tells the event controller to turn on its action and sets both lock flags, which freeze
	/// the meter and stop speed input. It does nothing once gameOverScript reports game over.
	/// </summary>
	public IEnumerator throwingEventStart() {
		if (gameOverScript.gameOver == false) {
			if (mEvent == "shotput") {
				UIThrow ("5", false);
				yield return new WaitForSeconds (1.0f);
				UIThrow ("4", false);
				yield return new WaitForSeconds (1.0f);
				UIThrow ("3", false);
				yield return new WaitForSeconds (1.0f);
				UIThrow ("2", false);
				yield return new WaitForSeconds (1.0f);
				UIThrow ("1", false);
				yield return new WaitForSeconds (1.0f);
				if(SmartLocalization_Taltaren.powerlock != string.Empty) {
					UIThrow (SmartLocalization_Taltaren.powerlock, true);
				} else {
					UIThrow ("POWER LOCK", true);
				}
				eventCreatorGO.SendMessage ("turnonAction", true);

				throwingShot = true;
				throwPowerOff = true;
				// The animation flag is set only if a player still exists after the five-second
				// wait.
				if (myPlayer != null) {
					myAnimator.SetBool ("shotputting", true);
				}
			} else if (mEvent == "discus"){
				UIThrow ("5", false);
				yield return new WaitForSeconds (1.0f);
				UIThrow ("4", false);
				yield return new WaitForSeconds (1.0f);
				UIThrow ("3", false);
				yield return new WaitForSeconds (1.0f);
				UIThrow ("2", false);
				yield return new WaitForSeconds (1.0f);
				UIThrow ("1", false);
				yield return new WaitForSeconds (1.0f);
				if(SmartLocalization_Taltaren.powerlock != string.Empty) {
					UIThrow (SmartLocalization_Taltaren.powerlock, true);
				} else {
					UIThrow ("POWER LOCK", true);
				}
				eventCreatorGO.SendMessage ("turnonAction", true);

				throwingShot = true;
				throwPowerOff = true;
				if (myPlayer != null) {
					myAnimator.SetBool ("discussing", true);
				}
			}
		}
	}

	/// <summary>
	/// Jumps the active throw animation to a normalised time worked out from restofThrow, using an
	/// offset of 90 and a divisor that differs per throw. Example: restofThrow 790 in shot put
	/// gives (790 - 90) / 1400 = 0.5, the middle of the clip; discus reaches 0.5 at 1070 and hammer
	/// at 650.
	/// </summary>
	void finishthrowAnim() {
		if (myAnimator.GetBool ("shotputting")) {
			myAnimator.Play ("shotput", -1, (restofThrow - 90f) / 1400f);
		}

		if (myAnimator.GetBool ("discussing")) {
			myAnimator.Play ("Discus", -1, (restofThrow - 90f) / 1960f);
		}

		if (myAnimator.GetBool ("hammering")) {
			myAnimator.Play ("Ham", -1, (restofThrow - 90f) / 1120f);
		}
	}



	/// <summary>
	/// Removes every object tagged CPU; as a static method it needs no instance.
	/// </summary>
	public static void destroyCPURunners() {
		GameObject[] cpuArray = GameObject.FindGameObjectsWithTag ("CPU");

		if (cpuArray != null) {

			foreach (GameObject cpu in cpuArray) {
				Destroy (cpu);
			}
		}
	}

	/// <summary>
	/// Copies position and rotation from the CamPos child named after mEvent. CamPos needs a child
	/// for every event key, including mainmenu, or FindChild returns null and the call throws.
	/// </summary>
	void setCamPosEuler(){
		Camera.main.transform.position = CamPos.transform.FindChild (mEvent).position;
		Camera.main.transform.eulerAngles = CamPos.transform.FindChild (mEvent).eulerAngles;
	}

	/// <summary>
	/// Pops each ready/set string in from zero scale over 0.15 seconds, to 0.75 scale for the
	/// sprints and full size for other events.
	/// </summary>
	void UIRace(string readyset) {
		startRaceUI.transform.localScale = new Vector3 (0f, 0f, 0f);
		if (mEvent == "100m" || mEvent == "110m") {
			startRaceUI.text = readyset;
			LeanTween.scale (startRaceUI.gameObject, new Vector3 (0.75f, 0.75f, 0.75f), 0.15f).setEase (LeanTweenType.easeInCirc);
		} else {
			print ("showing throwing event string");
			startRaceUI.text = string.Empty;
			startRaceUI.text = readyset;

			LeanTween.scale (startRaceUI.gameObject, new Vector3 (1f, 1f, 1f), 0.15f).setEase (LeanTweenType.easeInCirc);
		}


	}

	/// <summary>
	/// Only shot put and discus show text here; for other events the label is just cleared and
	/// hidden. Countdown digits play the label's sound and spring in over 0.25 s, while the final
	/// text springs in over 0.4 s and shrinks away over 0.5 s after a 1 s delay.
	/// </summary>
	void UIThrow(string myString, bool finished) {
		startRaceUI.text = string.Empty;
		startRaceUI.transform.localScale = new Vector3 (0f, 0f, 0f);
		print ("UI Throw");

		if (mEvent == "shotput" || mEvent == "discus") {
			startRaceUI.text = myString;
			if (finished == false) {
				startRaceUI.GetComponent<AudioSource> ().Play ();
				LeanTween.scale (startRaceUI.gameObject, new Vector3 (1f, 1f, 1f), 0.25f).setEase (LeanTweenType.easeSpring);
			} else {
				LeanTween.scale (startRaceUI.gameObject, new Vector3 (1f, 1f, 1f), 0.4f).setEase (LeanTweenType.easeSpring);
				LeanTween.scale (startRaceUI.gameObject, new Vector3 (0f, 0f, 0f), 0.5f).setEase (LeanTweenType.easeInBack).setDelay (1f);
			}

		}
	}
		
	/// <summary>
	/// Adds each increment from EventCreator.mySpeed; once throwPowerOff is set, input is ignored
	/// so locked power cannot grow.
	/// </summary>
	void speed (float spd) {
		if (throwPowerOff == true) {
			return;
		}
		playerSpeed += spd;
	}

	/// <summary>
	/// Only the sprints use the start signal, and each signal zeroes the speed so effort put in
	/// before it is lost; other events force startmyRace to false.
	/// </summary>
	void raceStarting(bool startbool) {
		if (mEvent == "100m" || mEvent == "110m") {
			startmyRace = startbool;
			playerSpeed = 0;
		} else {
			startmyRace = false;
		}
	}

	// Update is called once per frame
	void Update () {
		if (myPlayer != null) {
			if (Input.GetKeyDown (KeyCode.RightShift)) {
				myPlayer.GetComponent<Animator> ().SetBool ("Jump_b", true);
			}

			if (Input.GetKeyUp (KeyCode.RightShift)) {
				myPlayer.GetComponent<Animator> ().SetBool ("Jump_b", false);
			}

			// While a standing or running jump state plays, the animator's jumpHeight value
			// replaces the player's y position every frame.
			if (myPlayer.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("Standing_Jump") || myPlayer.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("RunningJump")) {
				currentBodyHeight = myPlayer.transform.position.y;
				myPlayer.transform.position = new Vector3 (myPlayer.transform.position.x, myPlayer.GetComponent<Animator> ().GetFloat ("jumpHeight"), myPlayer.transform.position.z);
			}
		}
	}

	void FixedUpdate () {
		

		// Because this runs in the fixed step, the Time.deltaTime used for decay in eventFunctions
		// is the fixed time step, and sprint movement is applied once per physics step.
		eventFunctions ();

	}

	/// <summary>
	/// Stores the throw and jump decay factor that eventFunctions reads as Difficulty. Text that
	/// fails to parse leaves difficulty at 0, which is stored too and turns that decay off.
	/// </summary>
	public void adjustDifficulty (string diff) {
		float.TryParse (diff, out difficulty);
		PlayerPrefs.SetFloat ("Difficulty", difficulty);
	}

	/// <summary>
	/// Same as adjustDifficulty for the sprint decay factor, stored as 100mDifficulty.
	/// </summary>
	public void adjustDifficultySprint(string diff) {
		float.TryParse (diff, out difficulty);
		PlayerPrefs.SetFloat ("100mDifficulty", difficulty);
	}

	/// <summary>
	/// Starts the countdown on the first click after a shot put or discus setup; other events and
	/// repeated clicks do nothing.
	/// </summary>
	public void clickListenShotDisc() {
		switch (mEvent) {

		case "discus":
			if (initShotDisc == false) {
				initShotDisc = true;
				StartCoroutine (throwingEventStart ());
			}
			break;
		case "shotput":
			if (initShotDisc == false) {
				initShotDisc = true;
				StartCoroutine (throwingEventStart ());
			}
			break;
		}
	}

	/// <summary>
	/// Most cases clamp playerSpeed to a floor, subtract a decay scaled by the stored difficulty,
	/// map the speed above the floor to meterSize, clamp that to 0..1 and write it to the meter's x
	/// scale. Cases that return early leave the meter where it was.
	/// </summary>
	void eventFunctions() {
		switch (mEvent) {
		case "javelin":
			if (throwPowerOff == true) {
				return;
			}

			// Speed never drops below 11, the empty-meter point; the decay rises from 0.1 to 0.25
			// per second per difficulty unit once the meter has passed 0.8.
			playerSpeed = Mathf.Clamp (playerSpeed, 11f, 1000000f);

			if (meterSize < 0.8f) {
				playerSpeed -= (Time.deltaTime * 0.1f) * PlayerPrefs.GetFloat ("Difficulty");
			} else {
				playerSpeed -= (Time.deltaTime * 0.25f) * PlayerPrefs.GetFloat ("Difficulty");
			}

			if (myPlayer != null) {
				if (playerSpeed >= 11f) {
					// The meter is full at speed 19: 2 * (19 - 11) / 16 = 1; speed 15 gives 0.5.
					meterSize = 2f * (

						playerSpeed - 11f) / (27.0f - 11.0f);
				} else {
					meterSize = 0;
				}

				meterSize = Mathf.Clamp (meterSize, 0f, 1f);

				if (myMeter != null) {
					myMeter.transform.localScale = new Vector3 (meterSize, myMeter.transform.localScale.y, myMeter.transform.localScale.z);
				}

			}

			break;

		case "hammer":
			// The hammer has no decay or speed clamp here, and its meter stops updating once
			// throwingShot is set.
			if (throwingShot == true) {
				return;
			}

			if (myPlayer != null) {
				if (playerSpeed > 0.5f) {
					// Example: speed 0.75 gives (0.75 - 0.5) * 2 = 0.5, and 1.0 or more fills the
					// meter.
					meterSize = (playerSpeed - 0.5f) * 2.0f;
				} else {
					meterSize = 0;
				}

				meterSize = Mathf.Clamp (meterSize, 0f, 1f);

				if (myMeter != null) {
					myMeter.transform.localScale = new Vector3 (meterSize, myMeter.transform.localScale.y, myMeter.transform.localScale.z);
				}

			}
			break;

		case "discus":
			if (throwPowerOff == true) {
				return;
			}
			playerSpeed = Mathf.Clamp (playerSpeed, 11f, 1000000f);

			// Discus moves to the faster decay only when the meter is nearly full (0.99); shot put
			// does so at 0.95.
			if (meterSize < 0.99f) {
				playerSpeed -= (Time.deltaTime * 0.1f) * PlayerPrefs.GetFloat ("Difficulty");
			} else {
				playerSpeed -= (Time.deltaTime * 0.25f) * PlayerPrefs.GetFloat ("Difficulty");
			}

			if (myPlayer != null) {
				if (playerSpeed >= 11f) {
					// The meter is full at a speed of about 15.43, since 3.5 * 4.43 / 15.5 ≈ 1;
					// speed 13.2 gives 3.5 * 2.2 / 15.5 ≈ 0.50.
					meterSize = 3.5f * (

						playerSpeed - 11f) / 15.5f;
				} else {
					meterSize = 0;
				}

				meterSize = Mathf.Clamp (meterSize, 0f, 1f);

				if (myMeter != null) {
					myMeter.transform.localScale = new Vector3 (meterSize, myMeter.transform.localScale.y, myMeter.transform.localScale.z);
				}

			}
			break;

		case "shotput":
			if (throwPowerOff == true) {
				return;
			}

			playerSpeed = Mathf.Clamp (playerSpeed, 11f, 1000000f);

			if (meterSize < 0.95f) {
				playerSpeed -= (Time.deltaTime * 0.1f) * PlayerPrefs.GetFloat ("Difficulty");
			} else {
				playerSpeed -= (Time.deltaTime * 0.25f) * PlayerPrefs.GetFloat ("Difficulty");
			}

			if (myPlayer != null) {
				if (playerSpeed >= 11f) {
					meterSize = 3.5f * (

						playerSpeed - 11f) / 15.5f;
				} else {
					meterSize = 0;
				}

				meterSize = Mathf.Clamp (meterSize, 0f, 1f);

				if (myMeter != null) {
					myMeter.transform.localScale = new Vector3 (meterSize, myMeter.transform.localScale.y, myMeter.transform.localScale.z);
				}

			}
			break;

		case "100m":

			playerSpeed = Mathf.Clamp (playerSpeed, 0f, 1000000f);

			// The sprint decay grows with the meter, so higher speed drains faster, and an empty
			// meter does not decay at all.
			playerSpeed -= (meterSize * Time.deltaTime) * 1f * PlayerPrefs.GetFloat ("100mDifficulty");

			if (myPlayer != null) {

				myPlayer.GetComponent<Animator> ().SetFloat ("Speed_f", playerSpeed);

				if (playerSpeed > 0) {
					// The meter is speed / 15.5, so speed 12.4 gives 0.8 and an animator speed and
					// audio pitch of 1.6. Because this runs before the clamp, speed 31 gives an
					// animator speed of 4 while the meter shows 1.
					meterSize = playerSpeed / 15.5f;
					if (meterSize > 0.5f) {
						myPlayer.GetComponent<Animator> ().speed = meterSize * 2f;
						myPlayer.GetComponent<AudioSource> ().pitch = meterSize * 2f;
					}
				} else {
					meterSize = 0;
				}

				meterSize = Mathf.Clamp (meterSize, 0f, 1f);

				if (myMeter != null) {
					myMeter.transform.localScale = new Vector3 (meterSize, myMeter.transform.localScale.y, myMeter.transform.localScale.z);
				}

				// Above speed 1, the runner moves toward negative z on each physics step by speed
				// * RunSpeed / 100.
				if (playerSpeed > 1f) {
					myPlayer.transform.position = new Vector3(myPlayer.transform.position.x, myPlayer.transform.position.y, myPlayer.transform.position.z - (playerSpeed * (PlayerPrefs.GetFloat ("RunSpeed") * 0.01f)));
				}
			}
			break;

		// Same as the 100m, except that the audio pitch is not changed.
		case "110m":
			playerSpeed = Mathf.Clamp (playerSpeed, 0f, 1000000f);

			playerSpeed -= (meterSize * Time.deltaTime) * 1f * PlayerPrefs.GetFloat ("100mDifficulty");

			if (myPlayer != null) {

				myPlayer.GetComponent<Animator> ().SetFloat ("Speed_f", playerSpeed);

				if (playerSpeed > 0) {
					meterSize = playerSpeed / 15.5f;
					if (meterSize > 0.5f) {
						myPlayer.GetComponent<Animator> ().speed = meterSize * 2f;
					}
				} else {
					meterSize = 0;
				}

				meterSize = Mathf.Clamp (meterSize, 0f, 1f);

				if (myMeter != null) {
					myMeter.transform.localScale = new Vector3 (meterSize, myMeter.transform.localScale.y, myMeter.transform.localScale.z);
				}

				if (playerSpeed > 1f) {
					myPlayer.transform.position = new Vector3(myPlayer.transform.position.x, myPlayer.transform.position.y, myPlayer.transform.position.z - (playerSpeed * (PlayerPrefs.GetFloat ("RunSpeed") * 0.01f)));

				}

			}
			break;

		case "longjump":
			if (throwingShot == true) {
				return;
			}
			if (throwPowerOff == true) {
				return;
			}

			playerSpeed = Mathf.Clamp (playerSpeed, 11f, 1000000f);

			if (meterSize < 0.95f) {
				playerSpeed -= (Time.deltaTime * 0.1f) * PlayerPrefs.GetFloat ("Difficulty");
			} else {
				playerSpeed -= (Time.deltaTime * 0.25f) * PlayerPrefs.GetFloat ("Difficulty");
			}

			// The decay above still runs during the LongJump animation, but the meter is not
			// redrawn until that animation ends.
			if (myPlayer.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("LongJump")) {
				return;
			}

			if (myPlayer != null) {
				if (playerSpeed >= 11f) {
					meterSize = 3.5f * (

						playerSpeed - 11f) / 15.5f;
				} else {
					meterSize = 0;
				}

				meterSize = Mathf.Clamp (meterSize, 0f, 1f);

				if (myMeter != null) {
					myMeter.transform.localScale = new Vector3 (meterSize, myMeter.transform.localScale.y, myMeter.transform.localScale.z);
				}

			}
			break;

		case "highjump":
			if (throwingShot == true) {
				return;
			}
			if (throwPowerOff == true) {
				return;
			}

			// The floor is 13 here. The decay scales with the meter, at 0.65 of the rate below
			// 0.6, so an empty meter does not decay.
			playerSpeed = Mathf.Clamp (playerSpeed, 13f, 1000000f);

			if (meterSize < 0.6f) {
				playerSpeed -= (meterSize * Time.deltaTime * 0.65f) * PlayerPrefs.GetFloat ("Difficulty");
			} else {
				playerSpeed -= (meterSize * Time.deltaTime) * PlayerPrefs.GetFloat ("Difficulty");
			}

			if (myPlayer != null) {
				if (playerSpeed >= 13f) {
					// The meter is full at speed 21: 2 * (21 - 13) / 16 = 1; speed 17 gives 0.5.
					meterSize = 2f * (playerSpeed - 13f) / (29 - 13f);
				} else {
					meterSize = 0;
				}

				meterSize = Mathf.Clamp (meterSize, 0f, 1f);

				if (myMeter != null) {
					myMeter.transform.localScale = new Vector3 (meterSize, myMeter.transform.localScale.y, myMeter.transform.localScale.z);
				}

			}
			break;
		}//end of switch statement

	}

	void setQualifyUIString(string qualifyString) {
		qualifyUI.text = qualifyString;
	}

	/// <summary>
	/// Writes the same score and high score to three pairs of labels. The format pads to seven
	/// digits and rounds to a whole number, so 1234.6 shows as 0001235.
	/// </summary>
	void setScoreUIString(float gameScore, float highscore) {
		currentScoreUI.text = "P1 " + gameScore.ToString ("0000000");
		highScoreUI.text = "HI " + highscore.ToString ("0000000");

		currentScoreUIGameover.text = gameScore.ToString ("0000000");
		highScoreUIGameOver.text = highscore.ToString ("0000000");

		currentScoreUIScreenshot.text = gameScore.ToString ("0000000");
		highScoreUIScreenshot.text = highscore.ToString ("0000000");
	}

	/// <summary>
	/// Tween update callback; finishthrowAnim reads the stored value.
	/// </summary>
	void tweenOnUpdateCallBack(int newValue) {
		restofThrow = newValue;
	}

}
