/*
 * Walks the car and track selection screens. The tests check which car, colour and track get
 * stored, which items are locked, how the lists wrap round and what the track's settings become
 * when a race starts. Unlocks are kept per difficulty, and a locked choice is never stored as the
 * last selection. Taps, swipes and waits stand in for the player, and the shown mesh, texture and
 * control lines are read back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SelectionTests {
	const string CarTextures = "Textures/Car/car_textures_512/";

	[Fact]
	public void CarSelectionContinueStoresTheCarAndOpensTrackSelection() {
		GameRun run = GameRun.AtCarSelection();
		Assert.Contains("mesh silvia_mesh: " + CarTextures + "silvia/car_color_00", run.Show());
		Assert.Contains("texture car_specs: Images/car_selection/carselect_car01_specs", run.Show());
		// Two colour taps move the first car from colour 00 to 02.
		run.Do("tap ChangeColor", "tap ChangeColor");
		Assert.Contains("mesh silvia_mesh: " + CarTextures + "silvia/car_color_02", run.Show());
		run.Do("tap Continue", "wait 0.5");
		Assert.Equal("silvia", GameRun.Str(CONST.KEY_CAR_NAME));
		Assert.Equal(CarTextures + "silvia/car_color_02", GameRun.Str(CONST.KEY_CAR_COLOR));
		// The colour is stored under a key ending in the car's index, 0 here.
		Assert.Equal(2, GameRun.Int(CONST.KEY_LAST_SELECTED_COLOR + "0"));
		// Continue also sets the car's constants, such as torque 160 and its engine sound.
		Assert.Equal(160, CONST.MAX_TORQUE);
		Assert.Equal("carengine_01", CONST.ENGINE_SOUND);
		// Leaving clears every car's texture.
		Assert.DoesNotContain(run.Show(), l => l.StartsWith("mesh") && l.Contains("_mesh: " + CarTextures));
		run.Do("wait 2");
		Assert.Equal("track_selection", run.Scene);
	}

	[Fact]
	public void CarsWrapBothWaysAndLockedOnesShowTheLockAndTheirPopUp() {
		GameRun run = GameRun.AtCarSelection();
		// Left from the first car wraps round to the last one, which shows the locked texture.
		run.Do("tap ChangeCarLeft");
		Assert.Contains("mesh 350z_mesh: " + CarTextures + "locked", run.Show());
		Assert.Contains("control locked", run.Show());
		run.Do("tap Continue");
		Assert.Contains("sprite text popup_body: Finish 1st in all / Circuits to unlock this / vehicle. ", run.Show());
		Assert.Equal("car_selection", run.Scene);
		run.Do("tap popup_close");
		Assert.Contains("control locked", run.Show());
		// Two taps to the right wrap round from the last car to the first car and then on to the
		// second.
		run.Do("tap ChangeCarRight", "tap ChangeCarRight");
		Assert.Contains("mesh pontiacgto_mesh: " + CarTextures + "locked", run.Show());
		run.Do("tap ChangeColor");
		// Tapping ChangeColor on a locked car opens that car's unlock pop-up.
		Assert.Contains("sprite text popup_body: Finish 1st / in the Beginner Circuit / to unlock this vehicle.", run.Show());
		// Leaving from a locked car keeps the last unlocked choice.
		run.Do("tap popup_close", "tap Back", "wait 2");
		Assert.Equal("mainMenu", run.Scene);
		// The last selected car remains 0 because the locked car was never stored.
		Assert.Equal(0, GameRun.Int(CONST.KEY_LAST_SELECTED_CAR));
	}

	[Fact]
	public void ACarUnlockedAtOneDifficultyStaysLockedAtAnother() {
		GameRun run = GameRun.AtMainMenu();
		UnlockManager.GetInstance().UnlockItem(UnlockKey.Unlock_Car2, 1);
		run.Do("tap Drift", "wait 3", "tap popup_no", "tap ChangeCarRight");
		// The unlock holds at difficulty 1, so the second car can be chosen.
		Assert.DoesNotContain("control locked", run.Show());
		run.Do("tap ChangeColor", "tap Back", "wait 2");
		Assert.Equal(1, GameRun.Int(CONST.KEY_LAST_SELECTED_CAR));
		// Back stores the car index 1 and its colour 1.
		Assert.Equal(1, GameRun.Int(CONST.KEY_LAST_SELECTED_COLOR + "1"));

		PlayerPrefs.SetInt(CONST.KEY_DIFFICULTY_LEVEL, 0);
		run.Do("wait 1", "tap Drift", "wait 3");
		// The stored car is locked at this difficulty: the first car is shown, in its own colour,
		// and the tutorial is not offered again.
		Assert.Contains("mesh silvia_mesh: " + CarTextures + "silvia/car_color_00", run.Show());
		// The tutorial offer is not shown again.
		Assert.DoesNotContain("control popup_yes", run.Show());
		run.Do("tap Continue", "wait 2");
		Assert.Equal("track_selection", run.Scene);
	}

	[Fact]
	public void ASwipeInTheBandTurnsThePlatform() {
		GameRun run = GameRun.AtCarSelection();
		Transform platform = GameObject.Find("platform_mesh").transform;
		float before = platform.eulerAngles.y;
		run.Do("wait 0.2");
		float idle = Mathf.DeltaAngle(before, platform.eulerAngles.y);
		before = platform.eulerAngles.y;
		run.Do("swipe left");
		float swiped = Mathf.DeltaAngle(before, platform.eulerAngles.y);
		// Idle, the platform turns by less than 1 degree in 0.2 s. A swipe turns it by more than 5
		// degrees.
		Assert.True(idle > 0 && idle < 1);
		Assert.True(swiped > 5, "turned " + swiped);
		// A touch above the band, off the buttons, does not take up the last swipe again.
		run.Do("wait 3", "tap car_specs");
		before = platform.eulerAngles.y;
		run.Do("wait 0.2");
		float after = Mathf.DeltaAngle(before, platform.eulerAngles.y);
		// After the tap the platform turns by less than 5 degrees in 0.2 s, so the old swipe is
		// not applied again.
		Assert.True(after < 5, "turned " + after);
	}

	[Fact]
	public void TrackSelectionShowsTheCupsAndStartRaceLoadsTheTrack() {
		GameRun run = GameRun.AtTrackSelection();
		Assert.Contains("texture bg: Images/track_selection/trackselect_beginner_driftmode", run.Show());
		// The beginner track's cups are 50000 points for gold and 25000 for bronze.
		Assert.Contains("sprite text golden_cup_text: 50000 pts", run.Show());
		Assert.Contains("sprite text bronze_cup_text: 25000 pts", run.Show());
		run.Do("tap StartRace");
		Assert.Equal(0, GameRun.Int(CONST.KEY_TRACK_INDEX));
		Assert.Equal("track_1", GameRun.Str(CONST.KEY_LOADED_TRACK));
		Assert.Equal(CONST.TRACK1, GameRun.Str(CONST.KEY_TRACK_NAME));
		// StartRace stores the track and sets the track's camera height, 180 s time limit and 3
		// laps before the scene loads.
		Assert.Equal(CONST.REPLAY_CAM_FOV, GameRun.Int(CONST.KEY_REPLAY_CAM_FOV));
		Assert.Equal(-2.5f, CONST.CAMERA_HEIGHT);
		Assert.Equal(180f, CONST.RACE_TIME);
		Assert.Equal(3, CONST.LAP_COUNT);
		run.Do("wait 2");
		Assert.Equal("track_1", run.Scene);
	}

	[Fact]
	public void TracksWrapAndLockedOnesShowTheMarkerAndPopUp() {
		GameRun run = GameRun.AtTrackSelection();
		// Left from the first track wraps round to the last one, which is locked and needs 350000
		// points for gold.
		run.Do("tap ChangeTrackLeft");
		Assert.Contains("texture bg: Images/track_selection/trackselect_master_driftmode", run.Show());
		Assert.Contains("sprite text golden_cup_text: 350000 pts", run.Show());
		Assert.Contains("control locked", run.Show());
		run.Do("tap StartRace");
		Assert.Contains("sprite text popup_body: Finish in the Top 3 / in the Expert Circuit to / unlock this track.", run.Show());
		// A swipe left moves forward: from the last track back round to the first, then on to the
		// second.
		run.Do("tap popup_close", "swipe left");
		Assert.Contains("texture bg: Images/track_selection/trackselect_beginner_driftmode", run.Show());
		Assert.DoesNotContain("control locked", run.Show());
		run.Do("swipe left");
		Assert.Contains("texture bg: Images/track_selection/trackselect_amateur_driftmode", run.Show());
		run.Do("swipe right", "tap Back", "wait 2");
		Assert.Equal("car_selection", run.Scene);
		// The track chosen last is 0 again after the swipe right back to the beginner track.
		Assert.Equal(0, GameRun.Int(CONST.KEY_LAST_SELECTED_TRACK));
	}

	[Fact]
	public void PracticeHidesTheCupsAndBestScoreOpensTheTracksBoard() {
		GameRun run = GameRun.AtTrackSelection("Practice");
		Assert.Contains("texture bg: Images/track_selection/trackselect_beginner_practicemode", run.Show());
		Assert.DoesNotContain(run.Show(), l => l.Contains("cup_text"));
		// BestScore stores the shown track's index, 1 here, for the leaderboard.
		run.Do("tap ChangeTrackRight", "tap BestScore", "wait 2");
		Assert.Equal(1, GameRun.Int(CONST.KEY_TRACK_INDEX));
		Assert.Equal("leader_board", run.Scene);
	}

	[Fact]
	public void AFreshlyUnlockedTrackIsShownFirstOnce() {
		GameRun run = GameRun.AtMainMenu(iPhoneGeneration.iPad1Gen);
		UnlockManager.GetInstance().UnlockItem(UnlockKey.Unlock_Track2, 1);
		PlayerPrefs.SetInt(CONST.KEY_UNLOCKED_TRACK, 1);
		run.Do("load track_selection", "wait 1.5");
		Assert.Contains("texture bg: Images/track_selection/ipad/trackselect_amateur_driftmode", run.Show());
		// The fresh-unlock flag is read once and set back to 0, so the next visit starts on the
		// first track again.
		Assert.Equal(0, GameRun.Int(CONST.KEY_UNLOCKED_TRACK));
		run.Do("load track_selection", "wait 1.5");
		Assert.Contains("texture bg: Images/track_selection/ipad/trackselect_beginner_driftmode", run.Show());
	}
}
