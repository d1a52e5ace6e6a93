// The test's start of the game: a fresh app (no objects, empty PlayerPrefs, the game's statics at
// their initial values), the example's scene, and the output collected line by line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
	public readonly List<string> Lines = new List<string>();
	public readonly Host Host;

	public Game(Action before = null, bool tutorials = false)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture.ClearCachedData();
		ResetStatics(typeof(EventCreator).Assembly);
		Engine.Reset();
		Host = Host.Start(Lines.Add, () => {
			if (!tutorials)
				foreach (string e in new[] { "main", "100m", "110m", "shotput", "discus", "hammer", "javelin", "longjump", "highjump" })
					PlayerPrefs.SetInt(e + "FTU", 1);
			if (before != null) before();
		});
		Do("wait 0.1");
	}

	static Dictionary<FieldInfo, object> initial;

	// The game's statics as a new app has them: the values their initializers gave, recorded before
	// the first game ran, with a new empty collection in place of a recorded one.
	static void ResetStatics(Assembly assembly)
	{
		if (initial == null)
		{
			initial = new Dictionary<FieldInfo, object>();
			foreach (Type t in assembly.GetTypes())
			{
				if (t.IsDefined(typeof(CompilerGeneratedAttribute)) || t.ContainsGenericParameters) continue;
				foreach (Type owner in new[] { t, t.BaseType })
				{
					if (owner == null || owner.Assembly != assembly) continue;
					RuntimeHelpers.RunClassConstructor(owner.TypeHandle);
					foreach (FieldInfo f in owner.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) initial[f] = f.GetValue(null);
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> pair in initial)
			pair.Key.SetValue(null, pair.Value is ICollection ? Activator.CreateInstance(pair.Value.GetType()) : pair.Value);
	}

	public void Do(params string[] commands)
	{
		foreach (string c in commands) Host.Run(c);
	}

	public void Taps(int count, float every)
	{
		for (int i = 0; i < count; i++) Do("tap", "wait " + every.ToString(CultureInfo.InvariantCulture));
	}

	// A game from levels[1] on; the right arrow key moves on to the wanted event.
	public void Goto(string ev)
	{
		Do("click EventCreator restartGame", "wait 0.1");
		for (int i = 0; i < 30 && eventListener.mEvent != ev; i++) Do("key RightArrow");
		Assert.Equal(ev, eventListener.mEvent);
	}

	// A run-up: a tap, then root motion for one tap's time, over and over.
	public void RunUp(float dx, float dz, int taps, float every)
	{
		string step = " 0 " + (dz / taps).ToString(CultureInfo.InvariantCulture) + " ";
		for (int i = 0; i < taps; i++) Do("tap", "move " + (dx / taps).ToString(CultureInfo.InvariantCulture) + step + every.ToString(CultureInfo.InvariantCulture));
	}

	public static readonly Color Green = new Color(0f, 1f, 0f, 1f), Red = new Color(1f, 0f, 0f, 1f);

	// Waits for the start signal of a race, then taps until the runner crosses the line.
	public void Race(float tapEvery)
	{
		for (int i = 0; i < 400 && !finishline.startmyRace; i++) Do("wait 0.02");
		for (int i = 0; i < 2000 && finishline.startmyRace; i++) Taps(1, tapEvery);
	}

	public static GameObject Find(string name)
	{
		return Engine.Objects().Find(g => g.name == name);
	}

	public static string Text(string name)
	{
		return Find(name).GetComponent<Text>().text;
	}

	public static Color Colour(string name)
	{
		return Find(name).GetComponent<Text>().color;
	}

	// An attempt slot's distance.
	public static float Metres(string slot)
	{
		Assert.EndsWith("M", Text(slot));
		return float.Parse(Text(slot).TrimEnd('M'), CultureInfo.InvariantCulture);
	}

	public void Dispose()
	{
		Assert.Empty(Engine.Exceptions);
	}
}
