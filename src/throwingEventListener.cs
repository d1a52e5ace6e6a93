using UnityEngine;

/// <summary>
/// Sits on the ground and measures throws and long jumps. It keeps the release or take-off point
/// that AnimAthleteFunc reports; when a released implement comes down on the ground, or a long
/// jumper lands, it leaves a mark there and reports the horizontal distance in metres.
/// </summary>
public class throwingEventListener : MonoBehaviour {

	public delegate void throwDistanceEventHandler(float distance);
	public static event throwDistanceEventHandler thisDistance;

	Vector3 releasePoint;

	void OnEnable () {
		AnimAthleteFunc.startPos += new AnimAthleteFunc.impStartHandler(setStart);
		AnimAthleteFunc.endPos += new AnimAthleteFunc.impEndHandler(landed);
	}

	void OnDisable () {
		AnimAthleteFunc.startPos -= new AnimAthleteFunc.impStartHandler(setStart);
		AnimAthleteFunc.endPos -= new AnimAthleteFunc.impEndHandler(landed);
	}

	void setStart(Vector3 stPos) {
		releasePoint = stPos;
	}

	void OnCollisionEnter(Collision coll) {
		if (coll.gameObject.tag == "implement") {
			landed(coll.gameObject.transform.position);
		}
	}

	void landed(Vector3 landing) {
		GameObject mark = new GameObject("mark");
		mark.tag = "implementHit";
		mark.transform.position = landing;
		thisDistance(new Vector3(landing.x - releasePoint.x, 0f, landing.z - releasePoint.z).magnitude);
	}
}
