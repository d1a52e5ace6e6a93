using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A rival from the cpuRunner prefab. It runs down its lane toward negative z, as the player does,
/// once the start signal comes. In the 110m, after myHurdles, it jumps each hurdle in its lane as it
/// reaches it.
/// </summary>
public class cpuAthlete : MonoBehaviour {

	public float minSpeed;
	public float maxSpeed;
	public float jumpDistance;

	float speed;
	bool running;
	List<float> hurdlesAhead = new List<float>();

	void OnEnable () {
		EventCreator.startbool += new EventCreator.startraceEventHandler(raceStarting);
	}

	void OnDisable () {
		EventCreator.startbool -= new EventCreator.startraceEventHandler(raceStarting);
	}

	void raceStarting(bool start) {
		running = start;
		speed = Random.Range(minSpeed, maxSpeed);
		GetComponent<Animator>().SetFloat("Speed_f", running ? speed : 0f);
	}

	void myHurdles() {
		foreach (GameObject row in GameObject.FindGameObjectsWithTag("Hurdles")) {
			for (int i = 0; i < row.transform.childCount; i++) {
				Vector3 hurdle = row.transform.GetChild(i).position;
				if (System.Math.Abs(hurdle.x - transform.position.x) < 0.5f && !hurdlesAhead.Contains(hurdle.z))
					hurdlesAhead.Add(hurdle.z);
			}
		}
		hurdlesAhead.Sort();
		hurdlesAhead.Reverse();
	}

	void FixedUpdate () {
		if (!running)
			return;
		transform.position = transform.position - new Vector3(0f, 0f, speed * Time.deltaTime);
		while (hurdlesAhead.Count > 0 && transform.position.z - hurdlesAhead[0] <= jumpDistance) {
			hurdlesAhead.RemoveAt(0);
			StartCoroutine(jump());
		}
	}

	// Jump_b is raised for one frame, as EventCreator.doJump does for the player.
	IEnumerator jump() {
		GetComponent<Animator>().SetBool("Jump_b", true);
		yield return new WaitForEndOfFrame();
		GetComponent<Animator>().SetBool("Jump_b", false);
	}
}
