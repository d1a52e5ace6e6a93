/*
 * Runs one athlete's throws and jumps. It listens to static events from EventCreator and
 * jointBroke, and its public methods are called with the athlete's progress. Each implement starts
 * as a child of the right hand. On release it is detached, given a Rigidbody and collider, and
 * launched with a velocity built from eventListener.playerSpeed and the angle of
 * EventCreator.myArrowDirect; the main camera is then told to follow it. The fields thrown and
 * hitSpeed are shared between the slow-motion tweens, the hammer turns and the throw methods.
 * Trigger and collision callbacks decide fouls, long jump landings and high jump results, and
 * report them through the static events declared here.
 */
using UnityEngine;

public class AnimAthleteFunc : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake from the hand bone's children, except gameMus and crowd, which are looked up
    /// by name only when slow motion starts.
    /// </summary>
    GameObject
        myHand, shotput, discus, hammer, javelin, crowd, gameMus;

    /// <summary>
    /// Set when top speed is reached (shot, discus) or on hammer turn 6 or later outside practice.
    /// The next throw consumes it to reset pitch, play the explosion and light the implement's fire
    /// child. updateSlowMotion does nothing while it is false.
    /// </summary>
    bool
        hitSpeed;

    public GameObject sand;
    /// <summary>
    /// isRunning and offRunning form a latch, so the running audio source is started or stopped
    /// once per state change rather than every physics step.
    /// </summary>
    bool
    isRunning;
    bool
    offRunning;
    public AudioClip explode;
    public AudioClip [] grunts;
    public AudioClip woosh;

    GameObject soundEffect;

    public float discForce;
    public float shotForce;
    public float hammerForce;

    public float javForce;
    public float ljForce;
    /// <summary>
    /// Number of HammerTurnEnd calls so far; it selects the animator speed step, and nothing in
    /// this class resets it.
    /// </summary>
    int
    hammerTurns;

    public static bool
    releasedJav;

    /// <summary>
    /// Set on long jump takeoff and cleared on the first landing in the longjumparea trigger, so
    /// the landing is handled only once.
    /// </summary>
    public static bool longjumped;
    /// <summary>
    /// Rewritten every FixedUpdate from the hammer's orientation while its renderer is enabled.
    /// </summary>
    public static bool canThrowHammer;
    /// <summary>
    /// Latches for the hammer highlight, so material changes happen only on transitions; entering
    /// one zone clears the other zone's latch.
    /// </summary>
    bool
    inThrowZone, outThrowZone;

    /// <summary>
    /// True once the long jump has been taken, so a later pass through the longjumpFoul trigger no
    /// longer counts as a foul.
    /// </summary>
    bool
    longjumpedMain;

    /// <summary>
    /// One-shot guard shared by shotputEvent, discusEvent and hammerEvent, so only the first of
    /// them releases anything.
    /// </summary>
    bool
    thrown;

    /// <summary>
    /// Transform is a reference type, so this follows the athlete's current orientation rather than
    /// keeping the pose from Awake.
    /// </summary>
    Transform
    myStartTrans;
    /// <summary>
    /// Base strength for the javelin and long jump launches and for the push given to an unreleased
    /// hammer.
    /// </summary>
    public float force;
    /// <summary>
    /// The static events below are invoked without a null check, so each needs a subscriber before
    /// its action happens. startPos gets the athlete's position at release, endPos the long jump
    /// landing point.
    /// </summary>
    public delegate void impStartHandler(Vector3 stPos);

    public static event impStartHandler startPos;

    public delegate void impEndHandler(Vector3 endPos);

    public static event impEndHandler endPos;

    /// <summary>
    /// fouled is always raised with 0 in this class.
    /// </summary>
    public delegate void foulHandler(float qualify);

    public static event foulHandler fouled;

    public delegate void actionButtonHandler(bool action);
    // shows the action button

    public static event actionButtonHandler actionFunc;

    /// <summary>
    /// highJumpFinished carries the cleared height, or 0.001 for a failed attempt.
    /// </summary>
    public delegate void highJumpHandler(bool HJFall);

    public static event highJumpHandler highJumpFall;

    public delegate void highJumpEndHandler(float myDist);

    public static event highJumpEndHandler highJumpFinished;

    /// <summary>
    /// Set by the highjumpOver trigger and not cleared in this class.
    /// </summary>
    bool
    clearedHeightHJ;

    bool
    poleBroke;

    /// <summary>
    /// Counts high jump finish signals from both the highjumpComplete trigger and the mat
    /// collision; only the one that makes it 1 reports a result, so the outcome is raised once.
    /// </summary>
    int
    hjCount;

    public void OnEnable()
    {
        EventCreator.throwAngle += new EventCreator.throwAngleSpeedHandler(javelinEvent);
        EventCreator.jumpAngle += new EventCreator.jumpAngleSpeedHandler(longjumpEvent);
        EventCreator.hammerAngle += new EventCreator.hammerAngleSpeedHandler(hammerEvent);

        jointBroke.jointFunc += new jointBroke.jointBrokeHandler(PoleDropped);
    }

    /// <summary>
    /// A new delegate for the same instance method compares equal to the one added in OnEnable, so
    /// these lines remove the earlier subscriptions.
    /// </summary>
    public void OnDisable()
    {
        EventCreator.throwAngle -= new EventCreator.throwAngleSpeedHandler(javelinEvent);
        EventCreator.jumpAngle -= new EventCreator.jumpAngleSpeedHandler(longjumpEvent);
        EventCreator.hammerAngle -= new EventCreator.hammerAngleSpeedHandler(hammerEvent);

        jointBroke.jointFunc -= new jointBroke.jointBrokeHandler(PoleDropped);
    }
    public void PoleDropped(bool jointBrk)
    {
        poleBroke = jointBrk;
    }

    public void Awake()
    {
        // The hand children must be in the order shotput 0, discus 1, hammer 2, javelin 3; a
        // different hierarchy breaks every throw.
        myStartTrans = transform;
        myHand = transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Right_jnt/LowerArm_Right_jnt/Hand_Right_jnt").gameObject;
        shotput = myHand.transform.GetChild(0).gameObject;
        discus = myHand.transform.GetChild(1).gameObject;
        hammer = myHand.transform.GetChild(2).gameObject;
        javelin = myHand.transform.GetChild(3).gameObject;

        // Sets outThrowZone and clears the hammer's outline; the next two lines apply the same
        // material values directly.
        HammerNotReadyToThrow();
        hammer.GetComponent<MeshRenderer>().materials[0].SetFloat("_Outline", 0f);
        hammer.GetComponent<MeshRenderer>().materials[0].SetColor("_RimColor", new Color(1, 1, 0, 0.0f));
    }

    /// <summary>
    /// myVal is ignored. Above 14.34 the tween moves the value from 1 to 0.2 over 0.3 with
    /// easeInCirc, and updateSlowMotion applies each step to time scale and both music pitches.
    /// </summary>
    public void shotSlow(float myVal)
    {
        if (EventCreator.practiceMode)
        {
            return;
        }
        // If they hit the speedometer to its top it slows down time and pitches the audio sources with it
        if (eventListener.playerSpeed > 14.34f)
        {
            hitSpeed = true;
            gameMus = GameObject.Find("GameMusic");
            crowd = GameObject.Find("CrowdNoise");
            LeanTween.value(gameObject, updateSlowMotion, 1.0f, 0.2f, 0.3f).setEase(LeanTweenType.easeInCirc);
        }
    }

    /// <summary>
    /// Same as shotSlow except that time bottoms out at 0.15 instead of 0.2.
    /// </summary>
    public void discSlow(float myVal)
    {
        // If they hit the speedometer to its top it slows down time and pitches the audio sources with it
        if (EventCreator.practiceMode)
        {
            return;
        }
        if (eventListener.playerSpeed > 14.34f)
        {
            hitSpeed = true;
            gameMus = GameObject.Find("GameMusic");
            crowd = GameObject.Find("CrowdNoise");
            LeanTween.value(gameObject, updateSlowMotion, 1.0f, 0.15f, 0.3f).setEase(LeanTweenType.easeInCirc);
        }
    }

    /// <summary>
    /// LeanTween value callback; ratio is unused. Because the throw clears hitSpeed, tween steps
    /// still arriving after release no longer slow the game.
    /// </summary>
    void updateSlowMotion(float val, float ratio)
    {
        if (!hitSpeed)
        {
            return;
        }
        Time.timeScale = val;
        gameMus.GetComponent<AudioSource>().pitch = val;
        crowd.GetComponent<AudioSource>().pitch = val;
    }

    /// <summary>
    /// theValue is unused; the thrown guard makes repeated calls do nothing.
    /// </summary>
    public void shotputEvent(int theValue)
    {
        if (!thrown)
        {
            thrown = true;
            gruntSound();
            // Restores normal time at once, even if the slow-motion tween had only partly run.
            Time.timeScale = 1f;

            // If the shotput is thrown after hitting the top of the speedometer, it resets the audio pitch, plays the explosion and activates the projectile fire
            if (hitSpeed)
            {
                hitSpeed = false;
                // gameMus and crowd are found only by shotSlow and discSlow, so a hitSpeed set by
                // hammer turns can arrive with them still null.
                if (gameMus != null)
                {
                    gameMus.GetComponent<AudioSource>().pitch = 1f;
                    crowd.GetComponent<AudioSource>().pitch = 1f;
                }

                transform.GetChild(0).GetComponent<AudioSource>().PlayOneShot(explode);

                shotput.transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                shotput.GetComponent<TrailRenderer>().enabled = true;
            }

            // Unparenting lets the physics body move on its own instead of following the hand
            // bone.
            shotput.transform.parent = null;

            shotput.AddComponent<Rigidbody>();
            shotput.AddComponent<SphereCollider>();

            shotput.GetComponent<Rigidbody>().mass = 7.26f;
            shotput.GetComponent<Rigidbody>().drag = 0;
            shotput.GetComponent<Rigidbody>().angularDrag = 0;
            print(eventListener.playerSpeed);

            startPos(transform.position);

            // Arrow angle split into lift and forward share. Example: 30 degrees gives Y 0.333 and
            // Z 0.667, clamped to 0.6; 80 degrees gives Y 0.889 and Z 0.111. Angles near 360 give
            // large Y and Z clamped to 0.1.
            float newDistY = EventCreator.myArrowDirect.localEulerAngles.z / 90f;
            float newDistZ = 1f - EventCreator.myArrowDirect.localEulerAngles.z / 90f;
            newDistZ = Mathf.Clamp(newDistZ, .1f, 0.6f);

            print("New Distance Y: " + newDistY + "New Distance Z: " + newDistZ);

            // Only z is scaled by newDistZ, and the horizontal terms are negated, sending the shot
            // against the athlete's forward. Example: speed 10, shotForce 1, arrow 30 degrees
            // gives y 3.33 and z -6 times forward.z.
            shotput.GetComponent<Rigidbody>().velocity = new Vector3(myStartTrans.forward.x * -(eventListener.playerSpeed * shotForce), newDistY * (eventListener.playerSpeed * shotForce), myStartTrans.forward.z * newDistZ * -(eventListener.playerSpeed * shotForce));

            // Assumes a Camera tagged MainCamera with a myTargetImplement receiver.
            Camera.main.SendMessage("myTargetImplement", shotput);
        }
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so index 0 or 1 is chosen and grunts needs
    /// at least two clips. The 2.25 pitch stays on the shared source.
    /// </summary>
    void gruntSound()
    {
        GetComponent<AudioSource>().volume = 1f;
        GetComponent<AudioSource>().pitch = 2.25f;
        GetComponent<AudioSource>().PlayOneShot(grunts[Random.Range(0, 2)]);
        print("grunting");

    }  

    /// <summary>
    /// theValue is only logged; the release follows the same steps as shotputEvent.
    /// </summary>
    public void discusEvent(int theValue)
    {
        if (!thrown)
        {
            thrown = true;
            Time.timeScale = 1f;
            
            gruntSound();

            if (hitSpeed)
            {
                hitSpeed = false;
                if (gameMus != null)
                {
                    gameMus.GetComponent<AudioSource>().pitch = 1f;
                    crowd.GetComponent<AudioSource>().pitch = 1f;
                }
                transform.GetChild(0).GetComponent<AudioSource>().PlayOneShot(explode);
                discus.transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                discus.GetComponent<TrailRenderer>().enabled = true;
            }

            Debug.Log("CurrentDisc is called with a value of " + theValue);


            discus.transform.parent = null;

            discus.AddComponent<Rigidbody>();
            // Unity requires a MeshCollider on a non-kinematic Rigidbody to be convex, hence the
            // next line.
            discus.AddComponent<MeshCollider>();
            discus.GetComponent<MeshCollider>().convex = true;


            discus.GetComponent<Rigidbody>().mass = 2f;
            discus.GetComponent<Rigidbody>().drag = 0;
            discus.GetComponent<Rigidbody>().angularDrag = 0;

            // Runs on both branches, so after a top-speed throw the discus shows its fire and its
            // trail.
            discus.GetComponent<TrailRenderer>().enabled = true;

            startPos(transform.position);

           float newDistY = EventCreator.myArrowDirect.localEulerAngles.z / 90f;
            float newDistZ = 1f - EventCreator.myArrowDirect.localEulerAngles.z / 90f;
            newDistZ = Mathf.Clamp(newDistZ, .1f, 0.6f);

            print("New Distance Y: " + newDistY + "New Distance Z: " + newDistZ);

            print("EventCreator Right: " + EventCreator.myArrowDirect.right);

             // Unlike the shot, x is also scaled by newDistZ, so sideways speed shrinks as the
             // arrow rises.
             discus.GetComponent<Rigidbody>().velocity = new Vector3(myStartTrans.forward.x * -(eventListener.playerSpeed * discForce * newDistZ), newDistY * (eventListener.playerSpeed * discForce), myStartTrans.forward.z * newDistZ * -(eventListener.playerSpeed * discForce));
             

            Camera.main.SendMessage("myTargetImplement", discus);
        }
    }
   
    /// <summary>
    /// theTurn is ignored; hammerTurns picks the step. Each turn moves the athlete 0.4 back along
    /// forward and adds to playerSpeed: 0.055 on turns 0 to 5 and 7, 0.035 on 6 and 0.07 on 8, 0.49
    /// in total. Turns 9 and 10 match no case.
    /// </summary>
    public void HammerTurnEnd(int theTurn)
    {
        transform.position -= transform.forward * 0.40f;
        switch (hammerTurns)
        {
            case 8:
                print("hammer last" + hammerTurns);
                GetComponent<Animator>().speed = 2.5f;
                eventListener.playerSpeed += 0.07f;
                break;
            case 7:
                print("hammer last" + hammerTurns);
                GetComponent<Animator>().speed = 2.15f;
                eventListener.playerSpeed += 0.055f;
                break;
            case 6:
                print("hammer last" + hammerTurns);
                GetComponent<Animator>().speed = 1.85f;
                eventListener.playerSpeed += 0.035f;
                break;
            case 5:
                print("hammer last" + hammerTurns);
                GetComponent<Animator>().speed = 1.5f;
                eventListener.playerSpeed += 0.055f;
                break;
            case 4:
                print("hammer last" + hammerTurns);
                GetComponent<Animator>().speed = 1.35f;
                eventListener.playerSpeed += 0.055f;
                break;
            case 3:
                print("hammer last" + hammerTurns);
                GetComponent<Animator>().speed = 1.25f;
                eventListener.playerSpeed += 0.055f;
                break;
            case 2:
                print("hammer last" + hammerTurns);
                GetComponent<Animator>().speed = 1.175f;
                eventListener.playerSpeed += 0.055f;
                break;
            case 1:
                print("hammer last" + hammerTurns);
                GetComponent<Animator>().speed = 1.1f;
                eventListener.playerSpeed += 0.055f;
                break;
            case 0:
                GetComponent<Animator>().speed = 1.05f;
                eventListener.playerSpeed += 0.055f;
                print("hammer 0");
                break;
        }


        if (!EventCreator.practiceMode && hammerTurns >= 6)
        {
                hitSpeed = true;
        }

        hammerTurns++;

        // After the eleventh turn the hammer is released automatically as a failed throw.
        if (hammerTurns >= 11)
        {
            hammerEvent(transform, false);
        }

        // Raises pitch by 0.1 each turn, from whatever value gruntSound or earlier turns left.
        GetComponent<AudioSource>().pitch += 0.1f;

        GetComponent<AudioSource>().PlayOneShot(woosh, 1.25f);
    }

    /// <summary>
    /// hammerangle is unused. canThrow chooses between a launch and a weak drop; both paths share
    /// the thrown guard and clear the highlight.
    /// </summary>
    public void hammerEvent(Transform hammerangle, bool canThrow)
    {
        if (!thrown)
        {



            thrown = true;
            gruntSound();

            if (hitSpeed)
            {
                hitSpeed = false;
                if (gameMus != null)
                {
                    gameMus.GetComponent<AudioSource>().pitch = 1f;
                    crowd.GetComponent<AudioSource>().pitch = 1f;
                }

                transform.GetChild(0).GetComponent<AudioSource>().PlayOneShot(explode);


                hammer.transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                hammer.GetComponent<TrailRenderer>().enabled = true;
            }


            hammer.transform.parent = null;

            hammer.AddComponent<Rigidbody>();
            hammer.AddComponent<MeshCollider>();
            hammer.GetComponent<MeshCollider>().convex = true;

            // Drag is left at the Rigidbody default here, unlike the shot and discus.
            hammer.GetComponent<Rigidbody>().mass = 7.26f;

            startPos(transform.position);

            float newDistY = EventCreator.myArrowDirect.localEulerAngles.z / 90f;
            float newDistZ = 1f - EventCreator.myArrowDirect.localEulerAngles.z / 90f;
            newDistZ = Mathf.Clamp(newDistZ, .1f, 0.6f);

            if (canThrow)
            {
                    print("canthrow");
                    // Uses the hammer's own forward from its swing pose. Each axis scales with
                    // hammerForce times speed times 4.5; horizontal is further scaled by twice
                    // newDistZ, at most 1.2, and vertical by newDistY.
                    hammer.GetComponent<Rigidbody>().velocity = new Vector3(hammer.transform.forward.x * (-hammerForce * 2f) * (eventListener.playerSpeed * 2.25f) * (newDistZ * 2), hammerForce * 2f * (eventListener.playerSpeed * 2.25f) * newDistY * 1f, hammer.transform.forward.z * (-hammerForce * 2f) * (eventListener.playerSpeed * 2.25f) * (newDistZ * 2));


                GetComponent<Animator>().SetBool("finishHammer", true);
            }
            else
            {
                print("can not throw");
                // Impulse from force alone in Force mode; playerSpeed and the arrow angle play no
                // part, and the animator is halted.
                hammer.GetComponent<Rigidbody>().AddForce(hammer.transform.forward.x * (-force * 2), force * 2, hammer.transform.forward.z * (-force * 2));
                GetComponent<Animator>().Stop();
            }

            hammer.GetComponent<MeshRenderer>().materials[0].SetFloat("_Outline", 0f);
            hammer.GetComponent<MeshRenderer>().materials[0].SetColor("_RimColor", new Color(1, 1, 0, 0.0f));

            Camera.main.SendMessage("myTargetImplement", hammer);
        }
    }
    void audioRunning()
    {
        if (isRunning != true)
        {
            isRunning = true;
            offRunning = false;
            GetComponent<AudioSource>().Play();
        }
    }

    void audioOffRunning()
    {
        if (offRunning != true)
        {
            offRunning = true;
            isRunning = false;
            GetComponent<AudioSource>().Stop();
        }
    }

    void FixedUpdate()
    {

        // Running audio follows only the name of the base layer's current state.
        if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Running"))
        {
            audioRunning();
        }
        else
        {
            audioOffRunning();
        }

        //Hammer throws
        if (hammer == null)
        {
            return;
        }

        // A hidden hammer skips the zone test, so canThrowHammer keeps its last value.
        if (!hammer.GetComponent<MeshRenderer>().enabled)
        {
            return;
        }

        if (hammer != null)
        {

            // Throw zone when the hammer's up axis has x between 0.6 and 1 and z between -0.4 and
            // 0.9. Example: up (0.8, 0.6, 0) is inside; up (0.5, 0.5, 0.7) is outside because x is
            // below 0.6.
            if (hammer.transform.up.x >= 0.6f && hammer.transform.up.x <= 1f && hammer.transform.up.z <= 0.9f && hammer.transform.up.z >= -0.4f)
            {
                canThrowHammer = true;

                HammerReadyToThrow();
                outThrowZone = false;
            }
            else
            {
                canThrowHammer = false;
                HammerNotReadyToThrow();
                inThrowZone = false;
            }
        }


    }

    /// <summary>
    /// Turns on the outline width and an opaque yellow rim once per entry into the zone.
    /// </summary>
    void HammerReadyToThrow()
    {
        if (!inThrowZone)
        {
            inThrowZone = true;
            hammer.GetComponent<MeshRenderer>().materials[0].SetFloat("_Outline", 0.009f);
            hammer.GetComponent<MeshRenderer>().materials[0].SetColor("_RimColor", new Color(1, 1, 0, 1.0f));

        }



    }

    void HammerNotReadyToThrow()
    {
        if (!outThrowZone)
        {
            outThrowZone = true;
            hammer.GetComponent<MeshRenderer>().materials[0].SetFloat("_Outline", 0f);
            hammer.GetComponent<MeshRenderer>().materials[0].SetColor("_RimColor", new Color(1, 1, 0, 0.0f));

        }
    }

    // Javelin properties when thrown
    public void javelinEvent(Transform throwangle)
    {

        // Removes the athlete's own capsule, so its trigger callbacks depending on it stop.
        Destroy(GetComponent<CapsuleCollider>());
        releasedJav = true;
        eventListener.throwPowerOff = true;

        javelin.transform.parent = null;

        javelin.AddComponent<Rigidbody>();
        javelin.AddComponent<BoxCollider>();

        javelin.GetComponent<Rigidbody>().mass = 7.26f;

        float newDistX = throwangle.localEulerAngles.z;
        // Throw pitch is the handle's z angle clamped to 10 to 70, for example 85 becomes 70 and 5
        // becomes 10.
        newDistX = Mathf.Clamp(newDistX, 10f, 70f);

        javelin.transform.eulerAngles = new Vector3(newDistX, 0f, 180f);

        float newDistY = EventCreator.myArrowDirect.localEulerAngles.z / 90f;
        float newDistZ = 1f - EventCreator.myArrowDirect.localEulerAngles.z / 90f;
        newDistZ = Mathf.Clamp(newDistZ, .1f, 0.6f);

        startPos(transform.position);

        // PlayerPrefs.GetFloat returns 0 for a missing key, which gives zero velocity. Example:
        // javPower 1 and force 7.75 gives 35.
        float javForces = PlayerPrefs.GetFloat("javPower") * (force * 35 / 7.75f);

        gruntSound();
        // x is negated but z is not, so the z direction differs from the shot and discus formulas.
        javelin.GetComponent<Rigidbody>().velocity = new Vector3(myStartTrans.forward.x * -javForces * (eventListener.playerSpeed * javForce), javForces * newDistY * (eventListener.playerSpeed * javForce), myStartTrans.forward.z * javForces * newDistZ * (eventListener.playerSpeed * javForce));

        GameObject ikLimb = transform.Find("Root_jnt/ikLimb").gameObject;
        // The IK limb is switched off so the animator can drive the arm through the throw clip,
        // started 15% in.
        ikLimb.SetActive(false);
        GetComponent<Animator>().Play("JavelinThrow", -1, 0.15f);

        Camera.main.SendMessage("myTargetImplement", javelin);
    }

    /// <summary>
    /// throwangle is unused. Every ActionTag image stops taking raycasts, so the action button
    /// cannot be pressed twice.
    /// </summary>
    public void longjumpEvent(Transform throwangle)
    {
        GameObject[] turnOffImg = GameObject.FindGameObjectsWithTag("ActionTag");
        if (turnOffImg == null)
        {
            return;
        }
        else
        {
            foreach (GameObject imgs in turnOffImg)
            {
                imgs.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
            }
        }

        EventCreator.actionOff = true;
        longjumpedMain = true;
        // Hands the athlete from animation to physics: no root motion, Y movement unfrozen,
        // gravity on and a solid collider.
        GetComponent<Animator>().applyRootMotion = false;
        GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezePositionY;
        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<CapsuleCollider>().isTrigger = false;
        longjumped = true;


        float newDistY = EventCreator.myArrowDirect.localEulerAngles.z / 90f;
        float newDistZ = 1f - EventCreator.myArrowDirect.localEulerAngles.z / 90f;
        newDistZ = Mathf.Clamp(newDistZ, .1f, 0.6f);

        startPos(transform.position);

        // Example: ljPower 1 and force 7.75 gives 4.9, multiplied per axis by speed times ljForce.
        float ljForces = PlayerPrefs.GetFloat("ljPower") * (force * 4.9f / 7.75f);
        GetComponent<Rigidbody>().velocity = new Vector3(myStartTrans.forward.x * -ljForces * (eventListener.playerSpeed * ljForce), ljForces * newDistY * (eventListener.playerSpeed * ljForce), myStartTrans.forward.z * ljForces * newDistZ * (eventListener.playerSpeed * ljForce));
    }

    /// <summary>
    /// Dispatches on the other collider's tag; several checks can match in one call.
    /// </summary>
    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "javelinFoul")
        {

            EventCreator.actionOff = true;

            // Javelin foul: result 0, foul popup, hidden action button, normal time and a stopped
            // run.
            fouled(0);

            foulAnimation();

            actionFunc(false);

            Time.timeScale = 1f;
            eventListener.playerSpeed = 0;


            GetComponent<Animator>().SetFloat("Speed_f", 0);
            eventListener.throwPowerOff = true;

            print("hit jav coll");

        }

        if (coll.gameObject.tag == "highjumpColl")
        {
            actionFunc(true);
        }

        if (coll.gameObject.tag == "highjumpOver")
        {
            clearedHeightHJ = true;
            print("cleared heiiighhtt");
        }
        if (coll.gameObject.tag == "longjumpFoul")
        {
            GameObject[] turnOffImg = GameObject.FindGameObjectsWithTag("ActionTag");
            if (turnOffImg == null)
            {
                // This return leaves the whole method, so no later tag check runs in that case.
                return;
            }
            else
            {
                foreach (GameObject imgs in turnOffImg)
                {
                    imgs.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
                }
            }

            EventCreator.actionOff = true;

            // Crossing the foul line after takeoff only disables the buttons; before takeoff it is
            // a foul.
            if (!longjumpedMain)
            {
                fouled(0);

                foulAnimation();

                eventListener.throwPowerOff = true;
                eventListener.playerSpeed = 0;
                GetComponent<Animator>().SetFloat("Speed_f", 0);


                actionFunc(false);
                print("hit lj coll");
            }
        }

        if (coll.gameObject.tag == "javelinThrow" || coll.gameObject.tag == "longjumpAction")
        {
            actionFunc(true);
        }

        if (coll.gameObject.tag == "longjumparea" && longjumped == true)
        {
            longjumped = false;
            GetComponent<Animator>().SetBool("longjumpland", true);

            // Sand appears under the athlete at a fixed height, using only its x and z.
            Instantiate(sand, new Vector3(transform.position.x, 16.28164f, transform.position.z), Quaternion.identity);

            endPos(transform.position);

            // The impact sound is looked up by name on every landing.
            soundEffect = GameObject.Find("ImpactSound");
            soundEffect.GetComponent<AudioSource>().Play();

            

        }

    }


    /// <summary>
    /// Stay fires every physics step, so hjCount rises past 1 and only the first qualifying step
    /// reports. A clean clear needs both the highjumpOver trigger and an unbroken pole.
    /// </summary>
    void OnTriggerStay(Collider coll)
    {
        if (GetComponent<Animator>().GetFloat("finishJumpFloat") > 0.1f && coll.gameObject.tag == "highjumpComplete")
        {
            hjCount++;
            if (hjCount < 2)
            {
                if (clearedHeightHJ && !poleBroke)
                {
                    print("CLEARED HEIGHT!!");
                    highJumpFinished(eventListener.HJHeightFLT);
                }
                else
                {
                    print("missed HEIGHT!!");

                    highJumpFinished(.001f);

                    eventListener.playerSpeed = 0;
                    eventListener.throwPowerOff = true;
                    GetComponent<Animator>().SetFloat("Speed_f", 0);
                }
            }

        }
    }

    /// <summary>
    /// Both tweens ignore time scale, so the popup runs at normal speed during slow motion. It
    /// grows to full size in 0.35 s, then after a 0.5 s delay shrinks to zero in 0.25 s.
    /// </summary>
    void foulAnimation()
    {
        GameObject foulimg = GameObject.FindGameObjectWithTag("FoulTag");

        if (foulimg != null)
        {
            foulimg.GetComponent<AudioSource>().Play();

            LeanTween.scale(foulimg, new Vector3(1, 1, 1), 0.35f).setEase(LeanTweenType.easeOutElastic).setIgnoreTimeScale(true);


            LeanTween.scale(foulimg, new Vector3(0, 0, 0), 0.25f).setEase(LeanTweenType.easeInCirc).setIgnoreTimeScale(true).setDelay(.5f);
        }
    }

    /// <summary>
    /// myValue is ignored; the event always carries true.
    /// </summary>
    public void HighJumpFall(int myValue)
    {
        highJumpFall(true);
    }

    void OnCollisionEnter(Collision coll)
    {
        // Touching the mat while still in the Running state counts as a failed jump if no result
        // was reported yet.
        if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Running"))
        {
            if (coll.gameObject.tag == "highjumpmat")
            {
                hjCount++;
                 
                if (hjCount < 2)
                {
                    print("hitmatt");

                    highJumpFinished(.001f);
                    GetComponent<Animator>().SetFloat("Speed_f", 0);
                    eventListener.playerSpeed = 0;
                    eventListener.throwPowerOff = true;
                    GetComponent<Animator>().SetFloat("Speed_f", 0);
                }
               
            }
        }
        // Any mat contact tries stopHJ, which freezes the body only once the completion state is
        // reached.
        if (coll.gameObject.tag == "highjumpmat")
        {
            stopHJ();
        }

        if (coll.gameObject.tag == "grass")
        {
            if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("HighJumpComplete"))
            {
                stopHJ();
            }
        }
    }

    /// <summary>
    /// Making the body kinematic stops all physics motion, leaving the athlete where it landed.
    /// </summary>
    void stopHJ()
    {
        if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("HighJumpComplete"))
        {
            GetComponent<Rigidbody>().isKinematic = true;
        }
    }
}
