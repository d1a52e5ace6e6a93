/*
 * Forwards Unity's joint-break message to subscribers of a static event shared by every instance.
 */
using UnityEngine;

public class jointBroke : MonoBehaviour {

	public delegate void jointBrokeHandler(bool jointBrk);

	public static event jointBrokeHandler jointFunc;

	void OnJointBreak(float breakForce) {
		// Skip the call when no handler has subscribed.
		if (jointFunc != null)
			jointFunc(true);
	}
}
