/*
 * Reads option pairs, starts a GamePlayer, passes it each standard-input line until input ends or
 * a command stops play, then saves PlayerPrefs.
 */
using System;
using UnityEngine;

public static class Program {
	public static int Main(string[] args) {
		iPhoneGeneration device = iPhoneGeneration.iPhone3GS;
		string prefs = "playerprefs.txt";
		// Arguments are read in pairs, so a lone trailing argument is ignored.
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--device") device = (iPhoneGeneration)Enum.Parse(typeof(iPhoneGeneration), args[i + 1]);
			else if (args[i] == "--prefs") prefs = args[i + 1];
		}
		GamePlayer player = new GamePlayer(device, prefs, GamePlayer.FindResources());
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (!player.Do(line)) break;
		}
		PlayerPrefs.Save();
		return 0;
	}
}
