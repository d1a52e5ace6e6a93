/*
 * Smoke tests of start-up. The main menu must show with no player, and a fresh Host must replace a
 * destroyed scene and still run sign-in and an event. The Answers wrapper must forward a logged
 * event to its Java object.
 */
using System.Reflection;
using Fabric.Answers.Internal;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheSceneLoadsAndTheMainMenuShows()
	{
		using (Game g = new Game())
		{
			g.Do("wait 1", "show");
			Assert.Contains("EventName: Main Menu", g.Lines);
			Assert.True(Game.Find("RestartPause").activeInHierarchy);
			Assert.Null(eventListener.myPlayer);
		}
	}

	[Fact]
	public void AReloadedSceneSignsInAndPlaysOnItsOwnObjects()
	{
		using (Game g = new Game())
		{
			Object.Destroy(g.Host.scene.root);
			g.Do("wait 0.1");
			// The new Host writes its log into the same g.Lines list, and the clicks that follow
			// are expected to reach the reloaded scene.
			Host.Start(g.Lines.Add, null).Run("wait 0.1");
			g.Do("click GameCenter ConncetButtonPress");
			Assert.Equal("SIGN OUT", Game.Text("GPSignInLabel"));
			g.Goto("100m");
			Assert.Equal("100m", Game.Text("EventName"));
		}
	}

	[Fact]
	public void AnAnswersEventArrivesAtTheJavaAnswersInstance()
	{
		AnswersSharedInstanceJavaObject answers = new AnswersSharedInstanceJavaObject();
		AnswersEventInstanceJavaObject ev = new AnswersEventInstanceJavaObject { javaObject = new AndroidJavaObject("com.crashlytics.android.answers.CustomEvent") };
		answers.Log("logCustom", ev);
		// The wrapped Java object sits in a non-public instance field, so reflection reads it to
		// check its class and the calls it recorded.
		AndroidJavaObject java = (AndroidJavaObject)typeof(AnswersSharedInstanceJavaObject).GetField("javaObject", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(answers);
		Assert.Equal("com.crashlytics.android.answers.Answers", java.className);
		Assert.Equal("logCustom", java.calls[0].Key);
		// The first recorded call must carry the event's own Java object as its argument.
		Assert.Same(ev.javaObject, java.calls[0].Value[0]);
	}
}
