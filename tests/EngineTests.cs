using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine rules the game rests on.
public class EngineTests
{
	class Probe : MonoBehaviour
	{
		public List<string> calls = new List<string>();
		void Awake() { calls.Add("Awake"); }
		void OnEnable() { calls.Add("OnEnable"); }
		void Start() { calls.Add("Start"); }
		void Update() { calls.Add("Update"); }
		void OnDestroy() { calls.Add("OnDestroy"); }
		public IEnumerator Wait(float seconds)
		{
			calls.Add("before");
			yield return new WaitForSeconds(seconds);
			calls.Add("after");
		}
	}

	[Fact]
	public void ASceneActivatedAfterItsFieldsAreSetWakesBeforeItStarts()
	{
		Engine.Reset();
		GameObject root = new GameObject("root");
		root.SetActive(false);
		GameObject child = new GameObject("child");
		child.transform.parent = root.transform;
		Probe probe = child.AddComponent<Probe>();
		Assert.Empty(probe.calls);
		root.SetActive(true);
		Assert.Equal(new[] { "Awake", "OnEnable" }, probe.calls);
		Engine.Frame();
		Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Update" }, probe.calls);
	}

	[Fact]
	public void ADestroyedObjectComparesEqualToNullAtTheEndOfTheFrame()
	{
		Engine.Reset();
		GameObject g = new GameObject("g");
		g.tag = "Player";
		Probe probe = g.AddComponent<Probe>();
		Object.Destroy(g);
		Assert.True(g != null);
		Engine.Frame();
		Assert.True(g == null);
		Assert.False(g);
		Assert.Contains("OnDestroy", probe.calls);
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
	}

	[Fact]
	public void ACoroutineRunsAtOnceToItsFirstWaitAndAScaledWaitStandsStillAtTimeScaleZero()
	{
		Engine.Reset();
		Probe probe = new GameObject("g").AddComponent<Probe>();
		probe.StartCoroutine(probe.Wait(1f));
		Assert.Equal("before", probe.calls[probe.calls.Count - 1]);
		Time.timeScale = 0f;
		Engine.Run(2f);
		Assert.DoesNotContain("after", probe.calls);
		Time.timeScale = 1f;
		Engine.Run(1.02f);
		Assert.Contains("after", probe.calls);
	}

	[Fact]
	public void EulerAnglesComeBackAsTheyWereSetAndTurnTheAxes()
	{
		Engine.Reset();
		Transform t = new GameObject("g").transform;
		t.localEulerAngles = new Vector3(10f, 271.9987f, 41f);
		Assert.Equal(10f, t.localEulerAngles.x, 3);
		Assert.Equal(271.9987f, t.localEulerAngles.y, 3);
		Assert.Equal(41f, t.localEulerAngles.z, 3);
		t.eulerAngles = new Vector3(0f, 180f, 0f);
		Assert.Equal(-1f, t.forward.z, 4);
		t.eulerAngles = new Vector3(0f, 0f, -90f);
		Assert.Equal(1f, t.up.x, 4);
	}

	[Fact]
	public void AFallingBodyStopsOnTheGroundAndTellsBothSidesOnce()
	{
		Engine.Reset();
		GameObject ground = new GameObject("ground");
		ground.AddComponent<BoxCollider>().size = new Vector3(10f, 1f, 10f);
		Counter landings = ground.AddComponent<Counter>();
		GameObject ball = new GameObject("ball");
		ball.transform.position = new Vector3(0f, 5f, 0f);
		ball.AddComponent<SphereCollider>().radius = 0.1f;
		ball.AddComponent<Rigidbody>();
		Engine.Run(3f);
		Assert.Equal(1, landings.count);
		Assert.Equal(0.6f, ball.transform.position.y, 2);
	}

	class Counter : MonoBehaviour
	{
		public int count;
		void OnCollisionEnter(Collision c) { count++; }
	}
}
