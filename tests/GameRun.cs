using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A run of the game through the player, as a person would play it, with what it printed.
public class GameRun {
	public readonly List<string> Log = new List<string>();
	public readonly GamePlayer Player;

	public GameRun(iPhoneGeneration device = iPhoneGeneration.iPhone3GS, string prefsFile = null) {
		Engine.Log = Log.Add;
		Player = new GamePlayer(device, prefsFile, GamePlayer.FindResources());
	}

	// Runs the commands and answers what they printed.
	public List<string> Do(params string[] commands) {
		int from = Log.Count;
		foreach (string c in commands) Player.Do(c);
		return Log.GetRange(from, Log.Count - from);
	}

	public List<string> Show() { return Do("show").Skip(1).ToList(); }

	public bool Shows(string line) { return Show().Contains(line); }

	public string Scene { get { return Application.loadedLevelName; } }

	public static int Int(string key) { return PlayerPrefs.GetInt(key, -1); }
	public static float Float(string key) { return PlayerPrefs.GetFloat(key, -1); }
	public static string Str(string key) { return PlayerPrefs.GetString(key, null); }

	// A new player's first steps: the intro, then the main menu.
	public static GameRun AtMainMenu(iPhoneGeneration device = iPhoneGeneration.iPhone3GS) {
		GameRun run = new GameRun(device);
		run.Do("wait 12");
		return run;
	}

	// Drift (or Practice) from the main menu to car selection, the tutorial offer declined.
	public static GameRun AtCarSelection(string mode = "Drift") {
		GameRun run = AtMainMenu();
		run.Do("tap " + mode, "wait 4", "tap popup_no");
		return run;
	}

	public static GameRun AtTrackSelection(string mode = "Drift") {
		GameRun run = AtCarSelection(mode);
		run.Do("tap Continue", "wait 4");
		return run;
	}
}
