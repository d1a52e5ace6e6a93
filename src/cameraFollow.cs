using UnityEngine;

/// <summary>
/// On the main camera: it keeps its offset to the athlete of the current event, and after a
/// release to the implement in flight.
/// </summary>
public class cameraFollow : MonoBehaviour {

	GameObject target;
	Vector3 offset;

	public void myTarget(GameObject player) {
		follow(player);
	}

	public void myTargetImplement(GameObject implement) {
		follow(implement);
	}

	void follow(GameObject newTarget) {
		target = newTarget;
		offset = transform.position - newTarget.transform.position;
	}

	void LateUpdate () {
		if (target != null)
			transform.position = target.transform.position + offset;
	}
}
