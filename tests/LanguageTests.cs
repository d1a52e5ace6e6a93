/*
 * Checks how the menu and event texts pick a language: the saved CurrentLanguage preference first,
 * then the current culture, with English as the fallback. A choice made in game must show at once
 * and survive a restart through a saved prefs file.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class LanguageTests
{
	static void Region(string culture)
	{
		// The game reads the thread's culture at start-up, and ClearCachedData drops cached
		// culture data so the new region is the one seen.
		CultureInfo.CurrentCulture = new CultureInfo(culture);
		CultureInfo.CurrentCulture.ClearCachedData();
	}

	[Fact]
	public void AFirstStartInAFrenchRegionSavesFrenchAndShowsFrenchTexts()
	{
		using (Game g = new Game(() => Region("fr-FR")))
		{
			Assert.Equal("fr", PlayerPrefs.GetString("CurrentLanguage"));
			Assert.Equal("JOUER", Game.Text("PlayLabel"));
			g.Goto("110m");
			Assert.Equal("110 m haies", Game.Text("EventName"));
			g.Do("wait 7");
			// After seven seconds the three countdown words must each have been logged with the
			// StartRace prefix.
			foreach (string word in new[] { "À VOS MARQUES", "PRÊTS", "PARTEZ" }) Assert.Contains("StartRace: " + word, g.Lines);
			g.Goto("discus");
			g.Do("key RightArrow");
			Assert.Equal("MANCHE 2", Game.Text("Round1"));
			g.Do("click EventCreator practiceGame shotput");
			// Sixty taps 0.1 seconds apart run the shot put countdown through to its French
			// power-lock message.
			g.Taps(60, 0.1f);
			Assert.Contains("StartRace: PUISSANCE BLOQUÉE", g.Lines);
		}
	}

	[Fact]
	public void AnUnknownRegionGivesEnglish()
	{
		using (Game g = new Game())
		{
			Assert.Equal("en", PlayerPrefs.GetString("CurrentLanguage"));
			Assert.Equal("PLAY", Game.Text("PlayLabel"));
			// An unknown code leaves the current language in place, so the label still reads PLAY.
			g.Do("click PlayLabel ChangetheLanguage xx");
			Assert.Equal("PLAY", Game.Text("PlayLabel"));
		}
	}

	[Fact]
	public void ASavedChoiceWinsOverTheRegion()
	{
		using (Game g = new Game(() => { Region("fr-FR"); PlayerPrefs.SetString("CurrentLanguage", "de"); }))
		{
			Assert.Equal("de", PlayerPrefs.GetString("CurrentLanguage"));
			Assert.Equal("SPIELEN", Game.Text("PlayLabel"));
		}
	}

	[Fact]
	public void AChangedLanguageShowsAtOnceAndIsKeptForTheNextStart()
	{
		string prefs = System.IO.Path.GetTempFileName();
		using (Game g = new Game())
		{
			g.Do("click PlayLabel ChangetheLanguage de");
			Assert.Equal("SPIELEN", Game.Text("PlayLabel"));
			Assert.Equal("TRAINING", Game.Text("PracticeLabel"));
			Engine.SavePrefs(prefs);
		}
		// The second Game loads the prefs file saved by the first before starting, so German must
		// come back without another click.
		using (Game g = new Game(() => Engine.LoadPrefs(prefs)))
		{
			Assert.Equal("SPIELEN", Game.Text("PlayLabel"));
			g.Goto("110m");
			Assert.Equal("110 m Hürden", Game.Text("EventName"));
		}
	}
}
