/*
 * Drives the game through GameRun and checks startup, device flags, stored career data, unlocks,
 * the loading screen, music, menu buttons and pop-ups. GameRun takes a device generation and an
 * optional prefs file. It plays scripted commands such as wait, tap, load and send, and returns
 * the logged lines. Scene, Show() and Log describe the run's state, and static Int, Float and Str
 * read stored prefs. Tests that need data to survive between runs pass the same temporary prefs
 * file to each GameRun, call PlayerPrefs.Save before the next run, and delete the file in finally.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartUpTests {
	[Fact]
	public void IntroPlaysItsSoundHidesTheLogoAndOpensTheMainMenu() {
		GameRun run = new GameRun(iPhoneGeneration.iPhone3G);
		// The sound is logged within 2.1 s. The logo is gone by 8.1 s (2.1 + 6) and the first
		// scene is still current at 9.9 s. The main menu is current at 10.1 s, which is why other
		// tests wait 11 s to reach it.
		Assert.Contains("[sound] Audio/Intro/intro_logo at volume 1", run.Do("wait 2.1"));
		Assert.True(run.Shows("texture logo: Images/Extra/logo"));
		run.Do("wait 6");
		Assert.False(run.Shows("texture logo: Images/Extra/logo"));
		run.Do("wait 1.8");
		Assert.Equal(Scenes.FIRST_SCENE, run.Scene);
		run.Do("wait 0.2");
		Assert.Equal("mainMenu", run.Scene);
		// An iPhone3G gets the medium class and no iPad flag, and the stored leaderboard type
		// defaults to GLOBAL.
		Assert.Equal(DeviceClass.MediumDevice, CONST.DEVICE_CLASS);
		Assert.False(CONST.IS_IPAD);
		Assert.Equal((int)LeaderBoardType.GLOBAL, GameRun.Int(CONST.KEY_LEADER_BOARD_TYPE));
	}

	[Fact]
	public void AnIPadGetsItsFlagAndLargeScreen() {
		GameRun run = GameRun.AtMainMenu(iPhoneGeneration.iPad1Gen);
		Assert.True(CONST.IS_IPAD);
		// The iPad flag is also written to prefs as 1 under a literal key.
		Assert.Equal(1, GameRun.Int("__iPad__"));
		Assert.Equal(DeviceClass.UltarDevice, CONST.DEVICE_CLASS);
		Assert.Equal(1024, CONST.SCREEN_RESOLUTION_WIDTH);
		// 768 / 320 = 2.4, compared to three decimal places.
		Assert.Equal(768f / 320f, CONST.HEIGHT_FACTOR, 3);
	}

	[Fact]
	public void FirstRunStoresTheFreshCareer() {
		// With no prefs file the run starts from empty prefs, so the counters read 1.
		GameRun.AtMainMenu();
		Assert.Equal(1, GameRun.Int(CONST.KEY_APP_RUN_COUNT));
		Assert.Equal(1, GameRun.Int(CONST.KEY_APP_INSTALL));
		Assert.Equal(1, GameRun.Int(CONST.KEY_DIFFICULTY_LEVEL));
		Assert.Equal(7f, GameRun.Float(CONST.KEY_MUSIC_VOLUME_LEVEL));
		Assert.Equal(1, GameRun.Int(CONST.KEY_SHOW_TUTORIAL));
		Assert.Equal(CONST.APP_VERSION, GameRun.Str(CONST.KEY_APP_VERSION));
		// The bundle-id key holds the app version too.
		Assert.Equal(CONST.APP_VERSION, GameRun.Str(CONST.KEY_BUNDEL_ID));
		// Car 1 and track 1 are open at each difficulty; the rest are locked.
		Assert.Equal(1, GameRun.Int("Unlock_Car12"));
		Assert.Equal(1, GameRun.Int("Unlock_Track10"));
		// Keys join the item name and a difficulty digit. Unlock_Car12 is car 1 at difficulty 2,
		// and Unlock_Car21 is car 2 at difficulty 1.
		Assert.Equal(0, GameRun.Int("Unlock_Car21"));
		Assert.Equal(0, GameRun.Int("Unlock_Track82"));
	}

	[Fact]
	public void LaterRunsCountUpAndKeepProgressThroughANewVersion() {
		string prefs = Path.GetTempFileName();
		try {
			GameRun.AtMainMenu();
			// Eleven seconds takes this run past the intro into the main menu.
			new GameRun(iPhoneGeneration.iPhone3GS, prefs).Do("wait 11");
			UnlockManager.GetInstance().UnlockItem(UnlockKey.Unlock_Car3, 1);
			// Saving writes the unlock to the file, so the next run loads it.
			PlayerPrefs.Save();
			new GameRun(iPhoneGeneration.iPhone3GS, prefs).Do("wait 1");
			// The second run on the same file raises the count from 1 to 2.
			Assert.Equal(2, GameRun.Int(CONST.KEY_APP_RUN_COUNT));
			Assert.False(UnlockManager.GetInstance().IsLocked(UnlockKey.Unlock_Car3, 1));

			// An older stored version is an update, which keeps the career and offers the tutorial.
			PlayerPrefs.SetString(CONST.KEY_APP_VERSION, "1.1");
			PlayerPrefs.SetInt(CONST.KEY_SHOW_TUTORIAL, 0);
			PlayerPrefs.Save();
			GameRun run = new GameRun(iPhoneGeneration.iPhone3GS, prefs);
			run.Do("wait 1");
			Assert.False(UnlockManager.GetInstance().IsLocked(UnlockKey.Unlock_Car3, 1));
			Assert.Equal(1, GameRun.Int(CONST.KEY_SHOW_TUTORIAL));
			Assert.Equal(CONST.APP_VERSION, GameRun.Str(CONST.KEY_APP_VERSION));
			// The version check does not stop the count, which reaches 3 on the third run.
			Assert.Equal(3, GameRun.Int(CONST.KEY_APP_RUN_COUNT));
			// The first scene's second copy of the manager counts no run.
			run.Do("load " + Scenes.FIRST_SCENE, "wait 1");
			Assert.Equal(3, GameRun.Int(CONST.KEY_APP_RUN_COUNT));
		} finally {
			File.Delete(prefs);
		}
	}

	[Fact]
	public void LocksAreKeptPerItemAndDifficulty() {
		GameRun.AtMainMenu();
		UnlockManager unlocks = UnlockManager.GetInstance();
		// NameToKey turns the string into the enum. Unlocking at difficulty 2 stores 1 under
		// Unlock_Track22.
		unlocks.UnlockItem(unlocks.NameToKey("Unlock_Track2"), 2);
		Assert.Equal(1, GameRun.Int("Unlock_Track22"));
		Assert.False(unlocks.IsLocked(UnlockKey.Unlock_Track2, 2));
		// The same item stays locked at other difficulties.
		Assert.True(unlocks.IsLocked(UnlockKey.Unlock_Track2, 1));
		unlocks.LockItem(UnlockKey.Unlock_Track2, 2);
		Assert.True(unlocks.IsLocked(UnlockKey.Unlock_Track2, 2));
		// A name with no matching key gives Unlock_None.
		Assert.Equal(UnlockKey.Unlock_None, unlocks.NameToKey("Unlock_Track9"));
		// With the progression restricted, nothing unlocks.
		PlayerPrefs.SetInt("wifi", 1);
		unlocks.UnlockItem(UnlockKey.Unlock_Car2, 0);
		Assert.True(unlocks.IsLocked(UnlockKey.Unlock_Car2, 0));
		// A new career still opens the first car and track.
		string prefs = Path.GetTempFileName();
		try {
			// The file is seeded with wifi set to 1 before the run starts, so the new career
			// begins restricted.
			File.WriteAllText(prefs, "wifi\ti\t1\n");
			new GameRun(iPhoneGeneration.iPhone3GS, prefs).Do("wait 1");
		} finally {
			File.Delete(prefs);
		}
		// Car 1 and track 1 still open at difficulties 1 and 2.
		Assert.False(UnlockManager.GetInstance().IsLocked(UnlockKey.Unlock_Car1, 1));
		Assert.False(UnlockManager.GetInstance().IsLocked(UnlockKey.Unlock_Track1, 2));
	}

	[Fact]
	public void TheUnlockAllBuildOpensEveryCarAndTrack() {
		// CHEAT_VALUE is set only around startup and reset in finally, so later tests see 0 even
		// if startup throws.
		CONST.CHEAT_VALUE = 1;
		try {
			GameRun.AtMainMenu();
		} finally {
			CONST.CHEAT_VALUE = 0;
		}
		Assert.False(UnlockManager.GetInstance().IsLocked(UnlockKey.Unlock_Car7, 2));
		Assert.False(UnlockManager.GetInstance().IsLocked(UnlockKey.Unlock_Track5, 0));
		// Under this build the install key stays 0, where a fresh career stores 1.
		Assert.Equal(0, GameRun.Int(CONST.KEY_APP_INSTALL));
	}

	[Fact]
	public void ASceneChangeShowsTheLoadingScreenUntilTheNextSceneHidesIt() {
		GameRun run = GameRun.AtMainMenu();
		// Within 0.2 s of the tap the loading screen shows while mainMenu is still current.
		run.Do("tap Drift", "wait 0.2");
		Assert.Contains(run.Show(), l => l.StartsWith("texture loadingScreenManager(Clone): Images/loading_screens/loadingscreen_0"));
		Assert.Equal("mainMenu", run.Scene);
		// The dummy_loader scene sits between the two, and the loading screen outlasts it until
		// the next scene hides it.
		Assert.Contains("[scene] dummy_loader", run.Do("wait 1.5"));
		Assert.Equal("car_selection", run.Scene);
		Assert.Contains(run.Show(), l => l.StartsWith("texture loadingScreenManager"));
		run.Do("wait 1.2");
		Assert.DoesNotContain(run.Show(), l => l.StartsWith("texture loadingScreenManager"));
		// The previous-scene key holds the scene that was left.
		Assert.Equal("mainMenu", GameRun.Str(CONST.KEY_PREV_SCENE));
	}

	[Fact]
	public void MenuMusicLoopsAtTheStoredVolumeAndRaceTracksTakeTurns() {
		GameRun run = new GameRun();
		// The stored music level of 7 plays the loop at volume 0.7.
		Assert.Contains("[sound] Audio/Music/intro_loop at volume 0.7, looped", run.Do("wait 11"));
		UIMusicController music = UIMusicController.GetInstance();
		// Another menu scene keeps the loop playing rather than starting it again.
		Assert.DoesNotContain(run.Do("tap Options", "wait 3"), l => l.Contains("intro_loop"));
		music.PlayMusic(UIMusicController.TRACK);
		music.PlayMusic(UIMusicController.INTRO_LOOP);
		// Two TRACK requests log track03 and then track01, and the INTRO_LOOP request between them
		// logs no track line.
		music.PlayMusic(UIMusicController.TRACK);
		string[] tracks = run.Log.Where(l => l.StartsWith("[sound] Audio/Music/track")).ToArray();
		Assert.Equal(new[] { "[sound] Audio/Music/track03 at volume 0.7, looped", "[sound] Audio/Music/track01 at volume 0.7, looped" }, tracks);
		// StopAudio stops the track that is playing.
		Assert.Contains("[sound stopped] Audio/Music/track01", run.Do("send UIMusicController StopAudio"));
	}

	[Fact]
	public void MainMenuButtonsStoreTheModeAndOpenTheirScreens() {
		GameRun run = GameRun.AtMainMenu();
		// popup_no turns down the yes/no pop-up on the car screen. Answering yes leads to the
		// tutorial, as the last test shows.
		run.Do("wait 1", "tap Practice", "wait 3", "tap popup_no");
		Assert.Equal(CONST.DRIFT_TYPE2, GameRun.Str(CONST.KEY_DRIFT_TYPE));
		Assert.Equal("car_selection", run.Scene);
		foreach (string[] button in new[] { new[] { "Options", "options" }, new[] { "Bonus", "bonus_screen" }, new[] { "Leaderboard", "leader_board" }, new[] { "Drift", "car_selection" } }) {
			// Before each button the main menu is reloaded and given 1.5 s.
			run.Do("load mainMenu", "wait 1.5", "tap " + button[0], "wait 3");
			Assert.Equal(button[1], run.Scene);
			// The leaderboard offers its local board when offline.
			if (button[1] == "leader_board") run.Do("tap popup_no");
		}
		// Drift is tapped last, so its type is the one left stored.
		Assert.Equal(CONST.DRIFT_TYPE1, GameRun.Str(CONST.KEY_DRIFT_TYPE));
		run.Do("load mainMenu", "wait 1.5");
		// Exit makes Player.Do return false and logs a quit.
		Assert.False(run.Player.Do("tap Exit"));
		Assert.Contains("[quit]", run.Log);
	}

	[Fact]
	public void ASecondRunFailsTheLicenceCheckAndSendsThePlayerToTheStore() {
		string prefs = Path.GetTempFileName();
		try {
			// The first run on the file is the one that passes. The second finds a run count of 2
			// and fails the check.
			new GameRun(iPhoneGeneration.iPhone3GS, prefs).Do("wait 11");
			GameRun run = new GameRun(iPhoneGeneration.iPhone3GS, prefs);
			run.Do("wait 11");
			Assert.Equal(2, CONST.APP_RUN_COUNT);
			Assert.Contains("App Validity: False", run.Log);
			Assert.Contains("sprite text popup_body: Licensing Failed / Make sure you are connected / and launch the game again.", run.Show());
			Assert.Contains("control popup_title: PopUp_Title_Exit", run.Show());
			// The menu's buttons take no touch under the pop-up.
			run.Do("tap Drift", "wait 3");
			Assert.Equal("mainMenu", run.Scene);
			Assert.Contains("control popup_close", run.Show());
			// Closing opens the store page first, then quits.
			Assert.False(run.Player.Do("tap popup_close"));
			int url = run.Log.IndexOf("[open url] https://market.android.com/details?id=com.example.driftmania");
			Assert.True(url >= 0 && run.Log.IndexOf("[quit]") > url);
		} finally {
			File.Delete(prefs);
		}
	}

	[Fact]
	public void PopUpsSendTheAnswerToTheCallerAndMoveTheLockedMarker() {
		GameRun run = GameRun.AtMainMenu();
		run.Do("tap Drift", "wait 3");
		// A yes/no pop-up cannot be closed by the overlay; yes reaches the car screen's handler.
		Assert.Contains("control popup_yes", run.Show());
		Assert.DoesNotContain("control popup_close", run.Show());
		// Tapping the overlay leaves the yes/no pop-up open.
		run.Do("tap popup_overlay");
		Assert.Contains("control popup_yes", run.Show());
		run.Do("tap popup_yes", "wait 3");
		Assert.Equal("tutorial_page", run.Scene);

		PopUpManager popUp = PopUpManager.GetInstance();
		GameObject locked = GameObject.Find("locked");
		Vector3 home = locked.transform.position;
		// The marker takes the given x and y but keeps its own z. Hiding it puts it back at its
		// starting position.
		popUp.ShowLockedPopUp(new Vector3(2, 3, 9), true);
		Assert.Contains("control locked", run.Show());
		Assert.Equal(new Vector3(2, 3, home.z), locked.transform.position);
		popUp.HideLockedPopUp();
		Assert.DoesNotContain("control locked", run.Show());
		Assert.Equal(home, locked.transform.position);
	}
}
