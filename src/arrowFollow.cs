using UnityEngine;

/// <summary>
/// Keeps the angle arrow at the athlete it was last given.
/// </summary>
public class arrowFollow : MonoBehaviour {

	static GameObject target;

	public static void newTarget(GameObject myTarget) {
		target = myTarget;
	}

	void LateUpdate () {
		if (target != null)
			transform.position = target.transform.position;
	}
}
