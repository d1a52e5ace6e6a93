// The engine's part: the scene the game's scripts assume, built in code as Unity would load it.
// Objects, tags, prefabs, anchors and inspector values are set under an inactive root, which is
// then activated (Awake and OnEnable run, then Start on the first frame).
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds what Host needs after Build: root, which Host.Start activates only after loading
/// PlayerPrefs so that Awake and OnEnable already see saved values; the two buttons Host checks
/// before a tap or press; and the EventCreator those calls go to.
/// </summary>
public class Scene
{
	public GameObject root, prefabs;
	public EventCreator eventCreator;
	public eventListener listener;
	public GameObject runOne, actionOne;

	// The event anchors. The track runs toward negative z; the finish line is 40 m from the start.
	const float trackX = 2166.88f, trackY = 17.11f, startZ = -19497f, finishZ = -19537f, fieldY = 16.28f;

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent, and world
	/// coordinates when the parent is null. A null tag leaves the tag unset.
	/// </summary>
	static GameObject Obj(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f, string tag = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		if (tag != null) g.tag = tag;
		return g;
	}

	static GameObject Ui(string name, Transform parent, string tag = null)
	{
		GameObject g = Obj(name, parent, 0f, 0f, 0f, tag);
		g.AddComponent<RectTransform>();
		return g;
	}

	/// <summary>
	/// The name given here is what Host's show command and the TextChanged output print in front of
	/// the text.
	/// </summary>
	static Text Label(string name, Transform parent, string text = "")
	{
		Text t = Ui(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// Host.Clickable reads this Image's raycastTarget, so a button Host taps or presses without it
	/// would fail that check with a missing component.
	/// </summary>
	static GameObject Button(string name, Transform parent, string tag = null)
	{
		GameObject g = Ui(name, parent, tag);
		g.AddComponent<Image>();
		return g;
	}

	/// <summary>
	/// A trigger box only reports overlaps. A solid one (trigger false), such as the ground or the
	/// mat, is one that bodies collide with.
	/// </summary>
	static GameObject Box(string name, Transform parent, float x, float y, float z, float sx, float sy, float sz, bool trigger, string tag)
	{
		GameObject g = Obj(name, parent, x, y, z, tag);
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(sx, sy, sz);
		box.isTrigger = trigger;
		return g;
	}

	/// <summary>
	/// Rotates only about y: a yaw of 180 faces toward negative z down the track, 90 toward
	/// positive x and 0 toward positive z. Each anchor is named after its event under its parent
	/// group.
	/// </summary>
	static void Anchor(Transform parent, string name, float x, float y, float z, float yaw)
	{
		Obj(name, parent, x, y, z).transform.localEulerAngles = new Vector3(0f, yaw, 0f);
	}

	/// <summary>
	/// The panel is deactivated itself, so it stays hidden when root activates until a script turns
	/// it on.
	/// </summary>
	static GameObject Panel(string name, Transform parent)
	{
		GameObject g = Ui(name, parent);
		g.SetActive(false);
		return g;
	}

	public static Scene Build()
	{
		Scene s = new Scene();
		// Prefabs is not activated here, so the templates under it stay out of the active scene
		// and their scripts don't wake; eventListener is handed references to them instead.
		s.prefabs = Obj("Prefabs", null);
		s.prefabs.SetActive(false);
		s.root = Obj("Scene", null);
		s.root.SetActive(false);
		Transform root = s.root.transform;

		// Camera, sounds, ground, zones and anchors.
		GameObject cam = Obj("Main Camera", root, 0f, 0f, 0f, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<cameraFollow>();
		Obj("QualifyEffect", cam.transform).SetActive(false);
		Obj("GameMusic", root).AddComponent<AudioSource>();
		GameObject crowd = Obj("CrowdNoise", root);
		// 0.3 matches crowdFade's restVolume default, so the first swell starts from the resting
		// level.
		crowd.AddComponent<AudioSource>().volume = 0.3f;
		crowd.AddComponent<crowdFade>();
		Obj("ImpactSound", root).AddComponent<AudioSource>();

		// The centre is at fieldY - 1 with height 2, so the top face lies at fieldY (16.28), the
		// height of the field anchors. The square spans x 1950 to 2350 and z -19700 to -19300, and
		// it is solid, so a falling implement hits it and throwingEventListener's OnCollisionEnter
		// can mark the landing.
		GameObject ground = Box("Ground", root, 2150f, fieldY - 1f, -19500f, 400f, 2f, 400f, false, "grass");
		ground.AddComponent<throwingEventListener>();
		// Running from the javelin anchor at z -19420 toward negative z, the athlete enters this
		// zone (z -19436 to -19441) after 16 m and meets the foul line at -19446.
		Box("JavelinZone", root, 2200f, 17.5f, -19438.5f, 6f, 4f, 5f, true, "javelinThrow");
		Box("JavelinFoulLine", root, 2200f, 17.5f, -19446f, 6f, 4f, 0.2f, true, "javelinFoul");
		// The same layout for the long jump: from the anchor at -19510, the zone spans -19534 to
		// -19539, the foul line is at -19540 and the sand begins 1 m beyond it.
		Box("LongJumpZone", root, 2190f, 17.5f, -19536.5f, 4f, 4f, 5f, true, "longjumpAction");
		Box("LongJumpFoulLine", root, 2190f, 17.5f, -19540f, 4f, 4f, 0.2f, true, "longjumpFoul");
		// The centre is 0.15 above fieldY with height 0.3, so the sand's underside sits on the
		// ground; it spans z -19541 to -19551.
		Box("Sand", root, 2190f, fieldY + 0.15f, -19546f, 4f, 0.3f, 10f, true, "longjumparea");
		// x runs from 2161.88 to 2173.88, which covers the player's lane and all three rival
		// lanes; z is finishZ, 40 m beyond startZ. The box has no tag.
		GameObject finish = Box("FinishLine", root, trackX + 1f, 18f, finishZ, 12f, 4f, 0.2f, true, null);
		finishline line = finish.AddComponent<finishline>();

		GameObject playerPos = Obj("PlayerPos", root);
		GameObject camPos = Obj("CamPos", root);
		// Both sprints start at the same anchor, facing down the track. Their camera sits 6 m
		// toward -x and 3 m up, turned to look along +x at the runner.
		foreach (string e in new[] { "100m", "110m" })
		{
			Anchor(playerPos.transform, e, trackX, trackY, startZ, 180f);
			Anchor(camPos.transform, e, trackX - 6f, trackY + 3f, startZ, 90f);
		}
		foreach (string e in new[] { "shotput", "discus", "hammer" })
		{
			Anchor(playerPos.transform, e, 2100f, fieldY, -19450f, 0f);
			Anchor(camPos.transform, e, 2094f, fieldY + 3f, -19450f, 90f);
		}
		Anchor(playerPos.transform, "javelin", 2200f, fieldY, -19420f, 180f);
		Anchor(camPos.transform, "javelin", 2194f, fieldY + 3f, -19420f, 90f);
		Anchor(playerPos.transform, "longjump", 2190f, fieldY, -19510f, 180f);
		Anchor(camPos.transform, "longjump", 2184f, fieldY + 3f, -19510f, 90f);
		// The high jumper faces +x toward the rig. With the rig at x 2234.3, the take-off zone
		// spans x 2230 to 2231 and the bar is at 2232.6, so the run-up to the zone is 4 m.
		Anchor(playerPos.transform, "highjump", 2226f, 16.5f, -19584.65f, 90f);
		Anchor(camPos.transform, "highjump", 2230f, 19f, -19576f, 180f);
		Anchor(camPos.transform, "mainmenu", 2150f, 30f, -19500f, 0f);
		GameObject cpuPos = Obj("cpuPos", root);
		// The rival lanes lie 2 m to one side and 2 m and 4 m to the other side of the player's
		// lane. cpuAthlete.myHurdles counts only hurdles within 0.5 m of its own x, so lanes 2 m
		// apart never share hurdles.
		float[] lanes = { trackX - 2f, trackX + 2f, trackX + 4f };
		for (int i = 0; i < lanes.Length; i++) Anchor(cpuPos.transform, "lane" + (i + 1), lanes[i], trackY, startZ, 180f);

		// The UI.
		Transform canvas = Ui("Canvas", root).transform;
		GameObject menu = Ui("RestartPause", canvas);
		Label("PlayLabel", menu.transform).gameObject.AddComponent<SmartLocalization_Taltaren>().stringKey = "ba.play";
		Label("PracticeLabel", menu.transform).gameObject.AddComponent<SmartLocalization_Taltaren>().stringKey = "ba.practice";
		Ui("LanguageScroll", canvas).AddComponent<ScrollRectSnap>();
		Text eventName = Label("EventName", canvas);
		Text startRace = Label("StartRace", canvas);
		startRace.gameObject.AddComponent<AudioSource>();
		Text qualify = Label("Qualify", canvas);
		Text score = Label("Score", canvas);
		Text highScore = Label("HighScore", canvas);
		GameObject screenshot = Panel("Screenshot", canvas);
		Text screenshotScore = Label("ScreenshotScore", screenshot.transform);
		Text screenshotHigh = Label("ScreenshotHighScore", screenshot.transform);
		// Only the finishline script holds these labels; it writes the time, the records and the
		// attempt texts.
		line.myTime = Label("RaceTime", canvas);
		line.myWRTXT = Label("Record", canvas);
		line.myPRTXT = Label("PersonalBest", canvas);
		line.attemptone = Label("AttemptOne", canvas);
		line.attempttwo = Label("AttemptTwo", canvas);
		line.attemptthree = Label("AttemptThree", canvas);
		line.WREvent0 = 9.58f;
		line.WREvent1 = 23.56f;
		line.WREvent2 = 74.35f;
		line.WREvent3 = 86.74f;
		line.WREvent4 = 98.48f;
		line.WREvent5 = 8.95f;
		line.WREvent6 = 2.45f;
		line.WREvent7 = 12.80f;
		// No field here holds the meter; its playerPower tag is what marks it.
		GameObject meter = Ui("Meter", canvas, "playerPower");
		GameObject actionButton = Ui("ActionButton", canvas);
		// Host's press checks ActionOne only. ActionTwo shares its tag and its parent, and
		// EventCreator gets that parent as well as both buttons.
		s.actionOne = Button("ActionOne", actionButton.transform, "ActionTag");
		GameObject actionTwo = Button("ActionTwo", actionButton.transform, "ActionTag");
		s.runOne = Button("RunOne", canvas);
		GameObject runTwo = Button("RunTwo", canvas);
		GameObject arrow = Ui("Arrow", canvas);
		arrow.AddComponent<arrowFollow>();
		GameObject degrees = Ui("Degrees", canvas);
		Label("DegreesText", degrees.transform);
		GameObject hjControls = Ui("HJControls", canvas);
		GameObject roundBanner = Ui("RoundBanner", canvas);
		Text round1 = Label("Round1", roundBanner.transform);
		Text round2 = Label("Round2", roundBanner.transform);
		GameObject qualified = Ui("Qualified", canvas);
		// A zero scale hides Qualified and Foul while they stay active, unlike the Panel objects,
		// which are deactivated.
		qualified.transform.localScale = new Vector3(0f, 0f, 0f);
		GameObject foul = Ui("Foul", canvas, "FoulTag");
		foul.AddComponent<AudioSource>();
		foul.transform.localScale = new Vector3(0f, 0f, 0f);

		GameObject tutorials = Ui("Tutorials", canvas);
		FTU ftu = tutorials.AddComponent<FTU>();
		ftu.mainTUT = Panel("MainTutorial", tutorials.transform);
		ftu.sprintTUT = Panel("SprintTutorial", tutorials.transform);
		ftu.hurdleTUT = Panel("HurdleTutorial", tutorials.transform);
		ftu.shotputTUT = Panel("ShotputTutorial", tutorials.transform);
		ftu.discusTUT = Panel("DiscusTutorial", tutorials.transform);
		ftu.hammerTUT = Panel("HammerTutorial", tutorials.transform);
		ftu.javelinTUT = Panel("JavelinTutorial", tutorials.transform);
		ftu.longjumpTUT = Panel("LongjumpTutorial", tutorials.transform);
		ftu.highjumpTUT = Panel("HighjumpTutorial", tutorials.transform);

		GameObject gameOver = Ui("GameOver", canvas);
		// gameOverScript sets its static current in Awake, which runs only once root activates, so
		// its static resetUINow would fail before that.
		gameOverScript over = gameOver.AddComponent<gameOverScript>();
		over.gameOverScreen = Panel("GameOverScreen", gameOver.transform);
		Label("GameOverLabel", over.gameOverScreen.transform).gameObject.AddComponent<SmartLocalization_Taltaren>().stringKey = "ba.gameover";
		Text overScore = Label("GameOverScore", over.gameOverScreen.transform);
		Text overHigh = Label("GameOverHighScore", over.gameOverScreen.transform);
		over.gemCostTXT = Label("GemCost", over.gameOverScreen.transform);
		over.gemsTXT = Label("Gems", over.gameOverScreen.transform);

		GameObject store = Ui("Store", canvas);
		BAInAppPurchase shop = store.AddComponent<BAInAppPurchase>();
		shop.PurchaseTXT = new[] { Label("BeginnerPrice", store.transform), Label("AmateurPrice", store.transform), Label("ProPrice", store.transform), Label("ElitePrice", store.transform), Label("RemoveAdsPrice", store.transform) };
		shop.blocker = Button("Blocker", store.transform);
		// The blocker's Image is disabled, so the blocker covers nothing until a script enables
		// it.
		shop.blocker.GetComponent<Image>().enabled = false;

		GameObject leaderboards = Ui("GameCenter", canvas);
		GameCenterStart center = leaderboards.AddComponent<GameCenterStart>();
		center.localLeaderBoard = Ui("LocalLeaderBoard", leaderboards.transform);
		center.onlineLeaderBoard = Ui("OnlineLeaderBoard", leaderboards.transform);
		// Each row label gets a child score label: three top rows and the player's own row.
		foreach (string row in new[] { "Row1", "Row2", "Row3", "OwnRow" })
			Label(row + "Score", Label(row, center.onlineLeaderBoard.transform).transform);
		center.moreGames = Button("MoreGames", leaderboards.transform);
		center.GPSignIn = Button("GPSignIn", leaderboards.transform);
		center.GPSignInSettings = Button("GPSignInSettings", leaderboards.transform);
		Ui("GPIcon", center.GPSignInSettings.transform);
		Label("GPSignInLabel", center.GPSignInSettings.transform);
		// Four slots per event, one for each of those four rows.
		center.usernames_100m = new string[4]; center.scores_100m = new float[4];
		center.usernames_110m = new string[4]; center.scores_110m = new float[4];
		center.usernames_shotput = new string[4]; center.scores_shotput = new float[4];
		center.usernames_discus = new string[4]; center.scores_discus = new float[4];
		center.usernames_hammer = new string[4]; center.scores_hammer = new float[4];
		center.usernames_javelin = new string[4]; center.scores_javelin = new float[4];
		center.usernames_longjump = new string[4]; center.scores_longjump = new float[4];
		center.usernames_highjump = new string[4]; center.scores_highjump = new float[4];

		// The two scripts that run the events.
		GameObject creatorGO = Obj("EventCreator", root);
		creatorGO.AddComponent<AudioSource>();
		GameObject listenerGO = Obj("EventListener", root);
		EventCreator c = s.eventCreator = creatorGO.AddComponent<EventCreator>();
		eventListener l = s.listener = listenerGO.AddComponent<eventListener>();
		over.eventCreatorGO = creatorGO;

		// The entry after discus is skipped by EventCreator's rules; the one after it wraps the round.
		c.levels = new[] { "mainmenu", "100m", "110m", "shotput", "javelin", "hammer", "longjump", "highjump", "discus", "mainmenu" };
		c.crowdNoise = crowd;
		c.eventListen = listenerGO;
		c.ActionButton = actionButton;
		c.ActionOne = s.actionOne;
		c.ActionTwo = actionTwo;
		c.RunOne = s.runOne;
		c.RunTwo = runTwo;
		c.CamPos = camPos;
		c.HJControls = hjControls;
		c.myRoundGO = roundBanner;
		c.myRoundTXT1 = round1;
		c.myRoundTXT2 = round2;
		c.actionArrow = arrow;
		c.degreesGO = degrees;
		c.QualifiedTXT = qualified;
		c.restartPause = menu;
		c.degreeUpSound = new AudioClip();
		c.degreeClicks = new AudioClip();
		c.gunshot = new AudioClip();
		c.actionSpeed = 0.475f;
		c.shotdiscDiff = 12f;
		c.hammerDiff = 16f;
		c.javDiff = 1f;

		l.highjumpMax = 2.475f;
		l.highjumpMin = 1.525f;
		l.HJHeightAdj = 0.3f;
		l.difficulty = 4f;
		l.cpuPos = cpuPos;
		l.eventCreatorGO = creatorGO;
		l.mainEventTXT = eventName;
		l.startRaceUI = startRace;
		l.qualifyUI = qualify;
		l.currentScoreUI = score;
		l.highScoreUI = highScore;
		l.currentScoreUIGameover = overScore;
		l.highScoreUIGameOver = overHigh;
		l.currentScoreUIScreenshot = screenshotScore;
		l.highScoreUIScreenshot = screenshotHigh;
		l.CamPos = camPos;
		l.PlayerPos = playerPos;
		// The templates exist and eventListener holds them before Build returns, and so before
		// Host activates root.
		BuildPrefabs(s.prefabs.transform, l);
		return s;
	}

	/// <summary>
	/// Builds the templates under the inactive Prefabs object and hands eventListener the athlete,
	/// the rival, the hurdles and the high jump rig.
	/// </summary>
	static void BuildPrefabs(Transform prefabs, eventListener l)
	{
		// The athlete.
		GameObject player = Obj("Player", prefabs, 0f, 0f, 0f, "Player");
		player.AddComponent<Animator>();
		Rigidbody body = player.AddComponent<Rigidbody>();
		body.useGravity = false;
		// With gravity off and x and y frozen, physics keeps the athlete at its height and in its
		// lane, and leaves z, the track direction, free.
		body.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY;
		CapsuleCollider capsule = player.AddComponent<CapsuleCollider>();
		// A centre of 0.9 with a height of 1.8 puts the capsule's bottom at the object's origin
		// (the feet) and its top at 1.8 m.
		capsule.center = new Vector3(0f, 0.9f, 0f);
		capsule.radius = 0.3f;
		capsule.height = 1.8f;
		player.AddComponent<AudioSource>();
		Obj("Voice", player.transform).AddComponent<AudioSource>();
		Transform joint = Obj("Root_jnt", player.transform).transform;
		Obj("ikLimb", joint);
		float[] up = { 0.9f, 0.1f, 0.2f, 0.2f, 0.1f, 0f };
		string[] bones = { "Hips_jnt", "Body_jnt", "Spine_jnt", "UpperArm_Right_jnt", "LowerArm_Right_jnt", "Hand_Right_jnt" };
		// joint moves one level down on each pass, so the bones form the chain that Host's hand
		// command finds by path. The offsets place the hand 0.3 m to the side and 1.5 m up (0.9 +
		// 0.1 + 0.2 + 0.2 + 0.1 + 0). ikLimb, made before the loop, stays outside the chain.
		for (int i = 0; i < bones.Length; i++) joint = Obj(bones[i], joint, i == 3 ? 0.3f : 0f, up[i]).transform;
		// After the loop joint is the hand, so all four implements hang from it. Their implement
		// tag is what throwingEventListener checks on impact.
		foreach (string implement in new[] { "Shot", "Discus", "Hammer", "Javelin" })
		{
			GameObject g = Obj(implement, joint, 0f, 0f, 0f, "implement");
			g.AddComponent<MeshRenderer>().enabled = false;
			g.AddComponent<TrailRenderer>().enabled = false;
			Obj("Fire", g.transform).SetActive(false);
		}
		AnimAthleteFunc athlete = player.AddComponent<AnimAthleteFunc>();
		athlete.sand = Obj("sandMark", prefabs);
		athlete.explode = new AudioClip();
		athlete.grunts = new[] { new AudioClip(), new AudioClip() };
		athlete.woosh = new AudioClip();
		athlete.shotForce = 1.36f;
		athlete.discForce = 2.25f;
		athlete.hammerForce = 6.1f;
		athlete.force = 7.75f;
		athlete.javForce = 0.073f;
		athlete.ljForce = 0.0923f;
		l.myPrefab = player;

		// A rival, and a lane of ten hurdles 3.5 m apart.
		GameObject rival = Obj("cpuRunner", prefabs, 0f, 0f, 0f, "CPU");
		rival.AddComponent<Animator>();
		cpuAthlete runner = rival.AddComponent<cpuAthlete>();
		runner.minSpeed = 2.6f;
		runner.maxSpeed = 3.4f;
		runner.jumpDistance = 1f;
		l.cpuRunner = rival;
		GameObject hurdles = Obj("hurdles", prefabs, 0f, 0f, 0f, "Hurdles");
		// Hurdle i sits at local z -3.5 * i, from 0 down to -31.5 for the tenth, all at the row's
		// x.
		for (int i = 0; i < 10; i++) Obj("hurdle", hurdles.transform, 0f, 0f, -3.5f * i);
		l.hurdles = hurdles;

		// The high jump rig, placed at (2234.3, 17.24, -19584.65): the bar (child 0, 1.80 m at
		// y 19) with the clearance trigger above it, the take-off zone, the mat and the landing.
		GameObject rig = Obj("HJGO", prefabs);
		// Created first, so it stays child 0 of the rig. Local y 1.76 on the rig's 17.24 gives y
		// 19, and local x -1.7 gives x 2232.6.
		GameObject bar = Box("Bar", rig.transform, -1.7f, 1.76f, 0f, 0.1f, 0.1f, 6f, true, null);
		bar.AddComponent<jointBroke>();
		bar.AddComponent<FixedJoint>().breakForce = 1000f;
		// Local y 3.15 with height 6 places this trigger from y 19.15 to 25.15, just over the
		// bar's top face at 19.05.
		Box("BarClear", bar.transform, 0f, 3.15f, 0f, 0.1f, 6f, 6f, true, "highjumpOver");
		// The take-off zone spans y 16.5 to 18.5, so its bottom is at the high jump anchor's
		// height.
		Box("HJZone", rig.transform, -3.8f, 0.26f, 0f, 1f, 2f, 6f, true, "highjumpColl");
		// The solid mat spans y 16.28 to 17.0, resting on the ground. The Landing trigger spans
		// 17.0 to 18.0, on the mat's top.
		Box("Mat", rig.transform, 0.1f, -0.6f, 0f, 3.2f, 0.72f, 6f, false, "highjumpmat");
		Box("Landing", rig.transform, 0.1f, 0.26f, 0f, 3.2f, 1f, 6f, true, "highjumpComplete");
		l.HJGO = rig;
	}
}
