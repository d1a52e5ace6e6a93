/*
 * Keeps the on-screen attempt, record and personal-best text for whichever track or field event is
 * running, and times the sprint races. It learns the event from EventCreator.currentEventString
 * and stores it in localEvent. Every later handler switches on that string, so results for any
 * other event are ignored. Field results arrive through throwingEventListener.thisDistance,
 * AnimAthleteFunc.highJumpFinished and eventListener.HJHeightFunc. A sprint starts through
 * EventCreator.startbool and ends when the Player-tagged object enters this object's trigger
 * collider. Records are read from and written to PlayerPrefs, and outcomes go out through the
 * static endbool, endEvent and myGameCenterFL events.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using Prime31;





public class finishline : MonoBehaviour {
	
	public delegate void endraceEventHandler(bool end); 
	/// <summary>
	/// Raised with false when the runner crosses the finish trigger in a 100m or 110m race.
	/// </summary>
	public static event endraceEventHandler endbool; 
	
	public delegate void endeventtimeEventHandler(float qualify); 
	/// <summary>
	/// Carries the result just recorded: the distance or height for field events, and the frozen
	/// raceTime for sprints.
	/// </summary>
	public static event endeventtimeEventHandler endEvent;
	
	public delegate void leaderBoardHandlerFL(float score, string leaderBoardId);
	/// <summary>
	/// Raised with the result and localEvent as the board id, and only when a new personal best is
	/// saved outside practice mode.
	/// </summary>
	public static event leaderBoardHandlerFL myGameCenterFL;
	
	private int mEvent;
	
	/// <summary>
	/// While true, Update advances raceTime every frame. raceStarting sets it, and crossing the
	/// finish trigger clears it.
	/// </summary>
	public static bool startmyRace;
	public Text myTime;
	
	public Text myWRTXT;
	public Text myPRTXT;
	public Text attemptone;
	public Text attempttwo;
	public Text attemptthree;
	
	/// <summary>
	/// Inspector baseline records, indexed as the switches use them: 0 is 100m, 1 shotput, 2
	/// discus, 3 hammer, 4 javelin, 5 longjump, 6 highjump and 7 110m. Only PREvent0 and PREvent7
	/// are ever read or written; field events read their bests from PlayerPrefs directly.
	/// </summary>
	public float WREvent0;
	private float PREvent0;
	
	public float WREvent1;
	private float PREvent1;
	
	public float WREvent2;
	private float PREvent2;
	
	public float WREvent3;
	private float PREvent3;
	
	public float WREvent4;
	private float PREvent4;
	
	public float WREvent5;
	private float PREvent5;
	
	public float WREvent6;
	private float PREvent6;
	
	public float WREvent7;
	private float PREvent7;
	
	
	
	/// <summary>
	/// Time.time captured at the start signal, and the zero point for raceTime.
	/// </summary>
	private float startTime;
	
	/// <summary>
	/// Elapsed seconds of the current sprint. It stays frozen at the finish value once startmyRace
	/// is cleared.
	/// </summary>
	public static float raceTime;
	
	
	/// <summary>
	/// Name of the current event. It is null until currentEventFunc runs, and then no case or
	/// sprint check matches.
	/// </summary>
	private string localEvent;
	
	//***************************
	void resetAttempts(bool reset) {
		// Runs when gameOverScript.resetAttemptUI fires. It zeroes the three attempt slots, in
		// metres for field events or seconds for sprints, and redisplays the record and best for
		// localEvent. The reset flag is not read. For field events a higher mark is better, so the
		// larger of the inspector and saved record is shown. For example, WREvent6 = 2.30 with
		// hjWR saved as 2.35 shows "2.35M". With no saved key, GetFloat returns 0, so "2.30M"
		// shows.
		switch (localEvent) {
		case "highjump":
			attemptone.text = "0.00M";
			attempttwo.text = "0.00M";
			attemptthree.text = "0.00M";
			
			if(WREvent6 <= PlayerPrefs.GetFloat("hjWR")){
				myWRTXT.text = PlayerPrefs.GetFloat("hjWR").ToString("f2") + "M";
			}
			else{
				myWRTXT.text = WREvent6.ToString("f2") + "M";
			}
			
			
			// A missing saved best reads as 0 and shows as "0.00M".
			myPRTXT.text = PlayerPrefs.GetFloat("hjPR").ToString("f2") + "M";
			break;
		case "longjump":
			attemptone.text = "0.00M";
			attempttwo.text = "0.00M";
			attemptthree.text = "0.00M";
			
			if(WREvent5 <= PlayerPrefs.GetFloat("ljWR")){
				myWRTXT.text = PlayerPrefs.GetFloat("ljWR").ToString("f2") + "M";
			}
			else{
				myWRTXT.text = WREvent5.ToString("f2") + "M";
			}
			
			myPRTXT.text = PlayerPrefs.GetFloat("ljPR").ToString("f2") + "M";
			break;
		case "javelin":
			attemptone.text = "0.00M";
			attempttwo.text = "0.00M";
			attemptthree.text = "0.00M";
			
			if(WREvent4 <= PlayerPrefs.GetFloat("javelinWR")){
				myWRTXT.text = PlayerPrefs.GetFloat("javelinWR").ToString("f2") + "M";
			}
			else{
				myWRTXT.text = WREvent4.ToString("f2") + "M";
			}
			
			myPRTXT.text = PlayerPrefs.GetFloat("javelinPR").ToString("f2") + "M";
			break;
		case "hammer":
			attemptone.text = "0.00M";
			attempttwo.text = "0.00M";
			attemptthree.text = "0.00M";
			
			if(WREvent3 <= PlayerPrefs.GetFloat("hammerWR")){
				myWRTXT.text = PlayerPrefs.GetFloat("hammerWR").ToString("f2") + "M";
			}
			else{
				myWRTXT.text = WREvent3.ToString("f2") + "M";
			}
			
			myPRTXT.text = PlayerPrefs.GetFloat("hammerPR").ToString("f2") + "M";
			break;
		case "discus":
			attemptone.text = "0.00M";
			attempttwo.text = "0.00M";
			attemptthree.text = "0.00M";
			
			if(WREvent2 <= PlayerPrefs.GetFloat("discusWR")){
				myWRTXT.text = PlayerPrefs.GetFloat("discusWR").ToString("f2") + "M";
			}
			else{
				myWRTXT.text = WREvent2.ToString("f2") + "M";
			}
			
			myPRTXT.text = PlayerPrefs.GetFloat("discusPR").ToString("f2") + "M";
			break;
		case "shotput":
			attemptone.text = "0.00M";
			attempttwo.text = "0.00M";
			attemptthree.text = "0.00M";
			
			if(WREvent1 <= PlayerPrefs.GetFloat("shotputWR")){
				myWRTXT.text = PlayerPrefs.GetFloat("shotputWR").ToString("f2") + "M";
			}
			else{
				myWRTXT.text = WREvent1.ToString("f2") + "M";
			}
			
			myPRTXT.text = PlayerPrefs.GetFloat("shotputPR").ToString("f2") + "M";
			print ("shot put msdlfkjsdlfjode");
			break;
		case "100m":
			attemptone.text = "0.00s";
			attempttwo.text = "0.00s";
			attemptthree.text = "0.00s";
			
			// For times a lower value is better, so the saved record is shown when it is not above
			// the inspector one. A missing key reads as 0 and would win. For example, WREvent0 =
			// 9.58 with no key first shows "0.00s", and the HasKey check below then replaces it
			// with "9.58s".
			if(WREvent0 >= PlayerPrefs.GetFloat("100mWR")){
				myWRTXT.text = PlayerPrefs.GetFloat("100mWR").ToString("f2") + "s";
			}
			else{
				myWRTXT.text = WREvent0.ToString("f2") + "s";
			}
			
			if(!PlayerPrefs.HasKey("100mWR")){
				myWRTXT.text = WREvent0.ToString("f2") + "s";
			}
			
			myPRTXT.text = PlayerPrefs.GetFloat("100mPR").ToString("f2") + "s";
			break;
		case "110m":
			attemptone.text = "0.00s";
			attempttwo.text = "0.00s";
			attemptthree.text = "0.00s";
			
			if(WREvent7 >= PlayerPrefs.GetFloat("110mWR")){
				myWRTXT.text = PlayerPrefs.GetFloat("110mWR").ToString("f2") + "s";
			}
			else{
				myWRTXT.text = WREvent7.ToString("f2") + "s";
			}
			
			if(!PlayerPrefs.HasKey("110mWR")){
				myWRTXT.text = WREvent7.ToString("f2") + "s";
			}
			
			myPRTXT.text = PlayerPrefs.GetFloat("110mPR").ToString("f2") + "s";
			break;
		}
		
	}//end of function
	//*************************
	//*************************
	void currentEventFunc(string myEventString) {
		// The event name is stored before the madeNextEvent test, so the handlers follow the new
		// event even when the display refresh below is skipped.
		localEvent = myEventString;
		
		// The slots and records are only redrawn when EventCreator.madeNextEvent is true. The
		// rules inside each case match resetAttempts.
		if(EventCreator.madeNextEvent){
			
			switch(myEventString) {
			////////////////////
			case "highjump":
				attemptone.text = "0.00M";
				attempttwo.text = "0.00M";
				attemptthree.text = "0.00M";
				
				if(WREvent6 <= PlayerPrefs.GetFloat("hjWR")){
					myWRTXT.text = PlayerPrefs.GetFloat("hjWR").ToString("f2") + "M";
				}
				else{
					myWRTXT.text = WREvent6.ToString("f2") + "M";
				}
				
				
				myPRTXT.text = PlayerPrefs.GetFloat("hjPR").ToString("f2") + "M";
				break;
			///////////////////////
			case "longjump":
				attemptone.text = "0.00M";
				attempttwo.text = "0.00M";
				attemptthree.text = "0.00M";
				
				if(WREvent5 <= PlayerPrefs.GetFloat("ljWR")){
					myWRTXT.text = PlayerPrefs.GetFloat("ljWR").ToString("f2") + "M";
				}
				else{
					myWRTXT.text = WREvent5.ToString("f2") + "M";
				}
				
				myPRTXT.text = PlayerPrefs.GetFloat("ljPR").ToString("f2") + "M";
				break;
			////////////////////////
			case "javelin":
				attemptone.text = "0.00M";
				attempttwo.text = "0.00M";
				attemptthree.text = "0.00M";
				
				if(WREvent4 <= PlayerPrefs.GetFloat("javelinWR")){
					myWRTXT.text = PlayerPrefs.GetFloat("javelinWR").ToString("f2") + "M";
				}
				else{
					myWRTXT.text = WREvent4.ToString("f2") + "M";
				}
				
				myPRTXT.text = PlayerPrefs.GetFloat("javelinPR").ToString("f2") + "M";
				break;
			//////////////////////
			case "hammer":
				attemptone.text = "0.00M";
				attempttwo.text = "0.00M";
				attemptthree.text = "0.00M";
				
				if(WREvent3 <= PlayerPrefs.GetFloat("hammerWR")){
					myWRTXT.text = PlayerPrefs.GetFloat("hammerWR").ToString("f2") + "M";
				}
				else{
					myWRTXT.text = WREvent3.ToString("f2") + "M";
				}
				
				myPRTXT.text = PlayerPrefs.GetFloat("hammerPR").ToString("f2") + "M";
				break;
			////////////////////////	
			case "discus":
				attemptone.text = "0.00M";
				attempttwo.text = "0.00M";
				attemptthree.text = "0.00M";
				
				if(WREvent2 <= PlayerPrefs.GetFloat("discusWR")){
					myWRTXT.text = PlayerPrefs.GetFloat("discusWR").ToString("f2") + "M";
				}
				else{
					myWRTXT.text = WREvent2.ToString("f2") + "M";
				}
				
				myPRTXT.text = PlayerPrefs.GetFloat("discusPR").ToString("f2") + "M";
				break;
			//////////////////////////
			case "shotput":
				attemptone.text = "0.00M";
				attempttwo.text = "0.00M";
				attemptthree.text = "0.00M";
				
				if(WREvent1 <= PlayerPrefs.GetFloat("shotputWR")){
					myWRTXT.text = PlayerPrefs.GetFloat("shotputWR").ToString("f2") + "M";
				}
				else{
					myWRTXT.text = WREvent1.ToString("f2") + "M";
				}
				
				myPRTXT.text = PlayerPrefs.GetFloat("shotputPR").ToString("f2") + "M";
				break;
			////////////////////////// ~~~~~~~~ STARTING TRACK MEETS ~~~~~~~~~~~~~~ //////////////////////////	
			case "100m":
				attemptone.text = "0.00s";
				attempttwo.text = "0.00s";
				attemptthree.text = "0.00s";
				
				// As in resetAttempts, this comparison alone would show "0.00s" when no saved time
				// exists. The HasKey check that follows restores the inspector value.
				if(WREvent0 >= PlayerPrefs.GetFloat("100mWR")){
					myWRTXT.text = PlayerPrefs.GetFloat("100mWR").ToString("f2") + "s";
				}
				else{
					print(WREvent0);
					myWRTXT.text = WREvent0.ToString("f2") + "s";
				}
				
				if(!PlayerPrefs.HasKey("100mWR")){
					myWRTXT.text = WREvent0.ToString("f2") + "s";
				}
				
				myPRTXT.text = PlayerPrefs.GetFloat("100mPR").ToString("f2") + "s";
				break;
			
			/////////////////////////// ~~~~~~~~~~ 110m Hurdles ~~~~~~~~~~~~ ////////////////////////////	
			case "110m":
				attemptone.text = "0.00s";
				attempttwo.text = "0.00s";
				attemptthree.text = "0.00s";
				
				if(WREvent7 >= PlayerPrefs.GetFloat("110mWR")){
					myWRTXT.text = PlayerPrefs.GetFloat("110mWR").ToString("f2") + "s";
				}
				else{
					myWRTXT.text = WREvent7.ToString("f2") + "s";
				}
				
				if(!PlayerPrefs.HasKey("110mWR")){
					myWRTXT.text = WREvent7.ToString("f2") + "s";
				}
				
				myPRTXT.text = PlayerPrefs.GetFloat("110mPR").ToString("f2") + "s";
				break;
			}
		}
	}//end of function
	
	
	//*************************
	void raceStarting(bool startbool) {
		// Only the sprints are timed. Capturing Time.time here lets Update compute the elapsed
		// time. Any other event forces startmyRace to false, so a start signal cannot run the
		// clock.
		if(localEvent == "100m" || localEvent == "110m") {	
			startmyRace = startbool;
			startTime = Time.time;
		} else {
			startmyRace = false;
		}
	}//end of function
	
	
	
	//*************************
	public void Awake() {
		
		// Every source is a static event, so these handlers stay attached beyond this object's
		// lifetime unless OnDestroy removes them. throwDis serves both the thrown-distance event
		// and the end of a high jump, since both pass a single float.
		EventCreator.startbool += raceStarting;
		EventCreator.currentEventString += currentEventFunc;
		throwingEventListener.thisDistance += new throwingEventListener.throwDistanceEventHandler(throwDis);
		eventListener.HJHeightFunc += new eventListener.HJHeightHandler(HJString);
		AnimAthleteFunc.highJumpFinished += new AnimAthleteFunc.highJumpEndHandler(throwDis);
		
		gameOverScript.resetAttemptUI += new gameOverScript.resetAttemptUIHandler(resetAttempts);
		EventCreator.falseStartCountFunc += new EventCreator.falseStarteventEventHandler(attemptColor);
		// Only the two sprint bests are cached. A missing key gives 0, which OnTriggerEnter treats
		// as having no best yet.
		PREvent0 = PlayerPrefs.GetFloat("100mPR");
		PREvent7 = PlayerPrefs.GetFloat("110mPR");
	}

	void OnDestroy() {
		// Each removal names the same static method and instance target that Awake added. Delegate
		// equality therefore matches, and the handler is detached, including those created with
		// new.
		EventCreator.startbool -= raceStarting;
		EventCreator.currentEventString -= currentEventFunc;
		throwingEventListener.thisDistance -= new throwingEventListener.throwDistanceEventHandler(throwDis);
		eventListener.HJHeightFunc -= new eventListener.HJHeightHandler(HJString);
		AnimAthleteFunc.highJumpFinished -= new AnimAthleteFunc.highJumpEndHandler(throwDis);
		gameOverScript.resetAttemptUI -= new gameOverScript.resetAttemptUIHandler(resetAttempts);
		EventCreator.falseStartCountFunc -= new EventCreator.falseStarteventEventHandler(attemptColor);
	}
	//*************************
	
	//*************************
	// qualColor 1 (a false start or a failed attempt) and 2 (a qualifying one) colour that slot;
	// reset clears the colours.
	void attemptColor(int attempt, int qualColor, bool reset) {
		// attempt indexes this array, so it must be 0, 1 or 2 when reset is false.
		Text[] slots = { attemptone, attempttwo, attemptthree };
		if (reset) {
			foreach (Text slot in slots)
				slot.color = new Color(1f, 1f, 1f, 1f);
			return;
		}
		// Any qualColor other than 1 colours the slot green, including 0. For example,
		// attemptColor(1, 1, false) turns the second slot red.
		slots[attempt].color = qualColor == 1 ? new Color(1f, 0f, 0f, 1f) : new Color(0f, 1f, 0f, 1f);
	}
	//*************************
	
	//*************************
	public void HJString(float HJHeight) {
		// EventCreator.throwAttempt values -1, 0 and 1 select the first, second and third slot;
		// any other value writes nothing. Unlike throwDis, this only displays the height and
		// touches no record or event.
		if(localEvent == "highjump") {	
			if(EventCreator.throwAttempt == -1) {
				attemptone.text = HJHeight.ToString("f2") + "M";
			} 
			
			if(EventCreator.throwAttempt == 0) {
				attempttwo.text = HJHeight.ToString("f2") + "M";
			}
			
			if(EventCreator.throwAttempt == 1){ 
				attemptthree.text = HJHeight.ToString("f2") + "M";
			}
		}
	}//end of function
	//*************************
	
	
	
	//******************************
	void Update() {
		
		// The shown time uses one decimal and the saved times use two. For example, a start at
		// 12.00 and a current time of 21.87 give raceTime 9.87, displayed as "9.9".
		if( startmyRace ){
			raceTime = Time.time - startTime;
			myTime.text = raceTime.ToString("f1");
		}

	}//end of function
	//******************************
	
	
	//*************************
	public void throwDis(float myDist) {
		
		// For each field event, the slot is chosen by throwAttempt just as in HJString. Outside
		// practice mode, records are checked next. endEvent is then raised with the distance in
		// every field case, practice included. No case handles 110m or an unknown event, and those
		// calls do nothing.
		switch(localEvent) {
		/////////////////////////	
		case "highjump" : 
			if(EventCreator.throwAttempt == -1) {
				attemptone.text = myDist.ToString("f2") + "M";
			} 
			
			if(EventCreator.throwAttempt == 0) {
				attempttwo.text = myDist.ToString("f2") + "M";
			}
			
			if(EventCreator.throwAttempt == 1){ 
				attemptthree.text = myDist.ToString("f2") + "M";
			}
			
			if(EventCreator.practiceMode == false) {	
				// The achievement fires whenever the mark reaches the inspector record, even if
				// the saved record is not beaten. High jump and long jump accept a tie here, while
				// javelin, hammer, discus and shot put need a strictly greater mark.
				if(myDist >= WREvent6) { 
					GameCenterStart.highjumpWRAchievement();
					
					// The saved record is replaced only by a mark at least as high. A missing key
					// reads as 0, so the first qualifying jump is always stored.
					if(myDist >= PlayerPrefs.GetFloat("hjWR")) { 
						PlayerPrefs.SetFloat("hjWR", myDist);
						myWRTXT.text = PlayerPrefs.GetFloat("hjWR").ToString("f2") + "M";
					}
				}
				
				// A tie also rewrites the best and raises the leaderboard event. For example, with
				// hjPR 2.10, a 2.10 jump raises myGameCenterFL again.
				if(myDist >= PlayerPrefs.GetFloat("hjPR")) { 
					PlayerPrefs.SetFloat("hjPR", myDist);
					myPRTXT.text = PlayerPrefs.GetFloat("hjPR").ToString("f2") + "M";
					
					//****FOR LEADERBOARD
					myGameCenterFL(myDist, localEvent);
				}
			}
			endEvent(myDist);
			break;
		//////////////////////////
		case "longjump" : 
			if(EventCreator.throwAttempt == -1) {
				attemptone.text = myDist.ToString("f2") + "M";
			} 
			
			if(EventCreator.throwAttempt == 0) {
				attempttwo.text = myDist.ToString("f2") + "M";
			}
			
			if(EventCreator.throwAttempt == 1){ 
				attemptthree.text = myDist.ToString("f2") + "M";
			}
			
			if(EventCreator.practiceMode == false) {
				
				// Same rules as the high jump case, using WREvent5 and the lj keys.
				if(myDist >= WREvent5) { 
					GameCenterStart.longjumpWRAchievement();
					
					if(myDist >= PlayerPrefs.GetFloat("ljWR")) { 
						PlayerPrefs.SetFloat("ljWR", myDist);
						myWRTXT.text = PlayerPrefs.GetFloat("ljWR").ToString("f2") + "M";
					}
				}
				
				if(myDist >= PlayerPrefs.GetFloat("ljPR")) { 
					PlayerPrefs.SetFloat("ljPR", myDist);
					myPRTXT.text = PlayerPrefs.GetFloat("ljPR").ToString("f2") + "M";
					
					//****FOR LEADERBOARD
					myGameCenterFL(myDist, localEvent);
				}
			}
			endEvent(myDist);
			break;
		//////////////////////////
		case "javelin" : 
			if(EventCreator.throwAttempt == -1) {
				attemptone.text = myDist.ToString("f2") + "M";
			} 
			
			if(EventCreator.throwAttempt == 0) {
				attempttwo.text = myDist.ToString("f2") + "M";
			}
			
			if(EventCreator.throwAttempt == 1){ 
				attemptthree.text = myDist.ToString("f2") + "M";
			}
			
			if(EventCreator.practiceMode == false) {
				
				// Strict comparison, so equalling WREvent4 earns no achievement and leaves
				// javelinWR unchanged.
				if(myDist > WREvent4) { 
					GameCenterStart.javelinWRAchievement();
					
					if(myDist >= PlayerPrefs.GetFloat("javelinWR")) { 
						PlayerPrefs.SetFloat("javelinWR", myDist);
						myWRTXT.text = PlayerPrefs.GetFloat("javelinWR").ToString("f2") + "M";
					}
				}
				
				if(myDist >= PlayerPrefs.GetFloat("javelinPR")) { 
					PlayerPrefs.SetFloat("javelinPR", myDist);
					myPRTXT.text = PlayerPrefs.GetFloat("javelinPR").ToString("f2") + "M";
					
					//****FOR LEADERBOARD
					myGameCenterFL(myDist, localEvent);
				}
			}
			endEvent(myDist);
			break;
		//////////////////////////
		case "hammer" : 
			if(EventCreator.throwAttempt == -1) {
				attemptone.text = myDist.ToString("f2") + "M";
			} 
			
			if(EventCreator.throwAttempt == 0) {
				attempttwo.text = myDist.ToString("f2") + "M";
			}
			
			if(EventCreator.throwAttempt == 1){ 
				attemptthree.text = myDist.ToString("f2") + "M";
			}
			
			if(EventCreator.practiceMode == false) {
				
				// Same pattern as javelin, using WREvent3 and the hammer keys.
				if(myDist > WREvent3) { 
					GameCenterStart.hammerWRAchievement();
					
					if(myDist >= PlayerPrefs.GetFloat("hammerWR")) { 
						PlayerPrefs.SetFloat("hammerWR", myDist);
						myWRTXT.text = PlayerPrefs.GetFloat("hammerWR").ToString("f2") + "M";
					}
				}
				
				if(myDist >= PlayerPrefs.GetFloat("hammerPR")) { 
					PlayerPrefs.SetFloat("hammerPR", myDist);
					myPRTXT.text = PlayerPrefs.GetFloat("hammerPR").ToString("f2") + "M";
					
					//****FOR LEADERBOARD
					myGameCenterFL(myDist, localEvent);
				}
			}
			endEvent(myDist);
			break;
		//////////////////////////
		case "discus" : 
			if(EventCreator.throwAttempt == -1) {
				attemptone.text = myDist.ToString("f2") + "M";
			} 
			
			if(EventCreator.throwAttempt == 0) {
				attempttwo.text = myDist.ToString("f2") + "M";
			}
			
			if(EventCreator.throwAttempt == 1){ 
				attemptthree.text = myDist.ToString("f2") + "M";
			}
			
			if(EventCreator.practiceMode == false) {
				
				// Same pattern as javelin, using WREvent2 and the discus keys.
				if(myDist > WREvent2) { 
					GameCenterStart.discusWRAchievement();
					
					if(myDist >= PlayerPrefs.GetFloat("discusWR")) { 
						PlayerPrefs.SetFloat("discusWR", myDist);
						myWRTXT.text = PlayerPrefs.GetFloat("discusWR").ToString("f2") + "M";
					}
				}
				
				if(myDist >= PlayerPrefs.GetFloat("discusPR")) { 
					PlayerPrefs.SetFloat("discusPR", myDist);
					myPRTXT.text = PlayerPrefs.GetFloat("discusPR").ToString("f2") + "M";
					
					//****FOR LEADERBOARD
					myGameCenterFL(myDist, localEvent);
				}
			}
			endEvent(myDist);
			break;
		//////////////////////////
		case "shotput" : 
			if(EventCreator.throwAttempt == -1) {
				attemptone.text = myDist.ToString("f2") + "M";
			} 
			
			if(EventCreator.throwAttempt == 0) {
				attempttwo.text = myDist.ToString("f2") + "M";
			}
			
			if(EventCreator.throwAttempt == 1){ 
				attemptthree.text = myDist.ToString("f2") + "M";
			}
			
			if(EventCreator.practiceMode == false) {
				
				// Same pattern as javelin, using WREvent1 and the shotput keys.
				if(myDist > WREvent1) { 
					GameCenterStart.shotputWRAchievement();
					
					if(myDist >= PlayerPrefs.GetFloat("shotputWR")) { 
						PlayerPrefs.SetFloat("shotputWR", myDist);
						myWRTXT.text = PlayerPrefs.GetFloat("shotputWR").ToString("f2") + "M";
					}
				}
				
				if(myDist >= PlayerPrefs.GetFloat("shotputPR")) { 
					PlayerPrefs.SetFloat("shotputPR", myDist);
					myPRTXT.text = PlayerPrefs.GetFloat("shotputPR").ToString("f2") + "M";
					
					//****FOR LEADERBOARD
					myGameCenterFL(myDist, localEvent);
				}
			}
			endEvent(myDist);
			break;
		//////////////// ~~~~~~~~ START OF TRACK EVENTS ~~~~~~~~~~~~~~////////////////////////
		case "100m" : 
			
			
			
			// Sprint results are not handled here; OnTriggerEnter records them when the finish is
			// crossed.
			break;
		}
		
	}//end of function
	
	
	
	//**********************************
	void OnTriggerEnter(Collider coll) {
		// Only sprints react, and only to an object tagged Player. Clearing startmyRace first
		// freezes raceTime, so the value sent in endEvent, saved and shown is the crossing time.
		if(localEvent == "100m" || localEvent == "110m") {
			if(coll.gameObject.tag == "Player") {
				startmyRace = false;
				endbool(false);
				endEvent(raceTime);
				
				if(localEvent == "100m") {
					if(EventCreator.practiceMode == false) {
						// A lower time is better. A record of 0, in the inspector or saved, counts as
						// no record; the saved one is replaced only by a faster time.
						if(raceTime < WREvent0 || WREvent0 == 0) { 
							GameCenterStart.sprintWRAchievement();
							
							if(raceTime <= PlayerPrefs.GetFloat("100mWR") || PlayerPrefs.GetFloat("100mWR") == 0) { 
								PlayerPrefs.SetFloat("100mWR", raceTime);
								myWRTXT.text = PlayerPrefs.GetFloat("100mWR").ToString("f2") + "s";
							}
						}	
						
						// The field holds the saved best from Awake; 0 means no time yet.
						if(raceTime < PREvent0 || PREvent0 == 0) { 
							// The cached best is updated so that a later run in the same scene
							// compares against this time without rereading PlayerPrefs.
							PREvent0 = raceTime;
							PlayerPrefs.SetFloat("100mPR", raceTime);
							myPRTXT.text = PlayerPrefs.GetFloat("100mPR").ToString("f2") + "s";
							
							if(raceTime <= PlayerPrefs.GetFloat("100mPR")) { 
								PlayerPrefs.SetFloat("100mPR", raceTime);
								myPRTXT.text = PlayerPrefs.GetFloat("100mPR").ToString("f2") + "s";
							}
							
							//****FOR LEADERBOARD
							myGameCenterFL(raceTime, localEvent);
						}
					}
					// EventCreator.falseCount 0 or 1 selects the first or second slot, and any
					// other count writes no slot. The time is written even in practice mode.
					if(EventCreator.falseCount == 0) {
						attemptone.text = raceTime.ToString("f2") + "s";
					}
					
					if(EventCreator.falseCount == 1) {
						attempttwo.text = raceTime.ToString("f2") + "s";
					}
				}
				
				if(localEvent == "110m") {
					if(EventCreator.practiceMode == false) {
						// Same rules as the 100m branch, using WREvent7, the 110m keys and
						// PREvent7.
						if(raceTime < WREvent7 || WREvent7 == 0) { 
							GameCenterStart.hurdleWRAchievement();
							
							if(raceTime <= PlayerPrefs.GetFloat("110mWR") || PlayerPrefs.GetFloat("110mWR") == 0) { 
								PlayerPrefs.SetFloat("110mWR", raceTime);
								myWRTXT.text = PlayerPrefs.GetFloat("110mWR").ToString("f2") + "s";
							}
						}	
						
						if(raceTime < PREvent7 || PREvent7 == 0) { 
							PREvent7 = raceTime;
							PlayerPrefs.SetFloat("110mPR", raceTime);
							myPRTXT.text = PlayerPrefs.GetFloat("110mPR").ToString("f2") + "s";
							
							if(raceTime <= PlayerPrefs.GetFloat("110mPR")) { 
								PlayerPrefs.SetFloat("110mPR", raceTime);
								myPRTXT.text = PlayerPrefs.GetFloat("110mPR").ToString("f2") + "s";
							}
							
							//****FOR LEADERBOARD
							myGameCenterFL(raceTime, localEvent);
						}
					}
					// Same slot choice by falseCount as the 100m branch.
					if(EventCreator.falseCount == 0) {
						attemptone.text = raceTime.ToString("f2") + "s";
					}
					
					if(EventCreator.falseCount == 1) {
						attempttwo.text = raceTime.ToString("f2") + "s";
					}
				}
				
				
				
				print("endedRace");
			}
		} 
	}//end of function 
	//***********************************
	
	
	
	
}//end of class
