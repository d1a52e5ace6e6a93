// The start: builds the scene, then reads commands from standard input, one a line (README).
// PlayerPrefs are loaded from and saved to a file, so records last between runs.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string prefs = args.Length > 1 && args[0] == "--prefs" ? args[1] : "playerprefs.txt";
		Host host = Host.Start(Console.WriteLine, () => Engine.LoadPrefs(prefs));
		string line;
		while ((line = Console.ReadLine()) != null) host.Run(line);
		Engine.SavePrefs(prefs);
	}
}
