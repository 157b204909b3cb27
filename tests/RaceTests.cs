/*
 * Plays races on the first track with held input: hold presses the throttle, tilt steers and
 * release lets go. Each test reads the HUD sprite texts, the controller state and the stored race
 * results. Racing brings a run past the intro and countdown so the race is already running, and
 * the other tests build on it. Timings follow the game clock: a 180 s limit, three laps and the
 * replay before the results screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests {
	// From the track selection to the track, the intro skipped with a touch.
	static GameRun AtTrack(string mode = "Drift") {
		GameRun run = GameRun.AtTrackSelection(mode);
		// The touch skips the intro fly-by.
		run.Do("tap StartRace", "wait 2", "touch");
		return run;
	}

	// To the moment the countdown ends and the race runs.
	static GameRun Racing(string mode = "Drift") {
		GameRun run = AtTrack(mode);
		// 11.6 s covers the wait before the countdown and the countdown itself. The state check
		// fails at once if that timing changes.
		run.Do("wait 11.6");
		Assert.Equal(GameState.GameRunning, GameController.GetInstance().GameCurrentState);
		return run;
	}

	/// <summary>
	/// Returns null instead of throwing when the named HUD text is not shown.
	/// </summary>
	static string Hud(GameRun run, string name) {
		string line = run.Show().FirstOrDefault(l => l.StartsWith("sprite text " + name + ": "));
		return line == null ? null : line.Substring(("sprite text " + name + ": ").Length);
	}

	[Fact]
	public void ADriftRaceRunsFromTheIntroToTheResults() {
		GameRun run = GameRun.AtTrackSelection();
		run.Do("tap StartRace", "wait 2");
		Assert.Contains("mesh renderer: Textures/Track01/Large/grassroad_texture", run.Show());
		Vector3 firstIntroPoint = GameObject.Find("intropoint_1").transform.position;
		// Without a touch, the camera starts at the first intro point and reaches the second after
		// 10 s.
		Assert.Equal(firstIntroPoint, Camera.main.transform.position);
		run.Do("wait 10");
		Assert.Equal(GameObject.Find("intropoint_2").transform.position, Camera.main.transform.position);
		// The fly-by plays out untouched.
		run.Do("wait 41", "hold", "tilt 0.5");
		// The clock reads 2:59 with one second of the 180 s gone.
		Assert.Equal("2:59", Hud(run, "timer_text"));
		run.Do("wait 10");
		Assert.StartsWith("Combo ", Hud(run, "combo_text"));
		Assert.Equal("2:49", Hud(run, "timer_text"));
		run.Do("wait 40");
		Assert.Contains("Lap 3 of 3", run.Log);
		Assert.Equal(HUDMessages.RaceFinished, Hud(run, "message_text"));
		Assert.Equal(1, GameRun.Int(CONST.KEY_RACE_FINISH_TYPE));
		float score = GameRun.Float(CONST.KEY_RACE_SCORE);
		Assert.Equal(score.ToString(), Hud(run, "score_text"));
		Assert.Equal("", Hud(run, "combo_text"));
		// Half a tilt held with the throttle down is enough for more than 60% of the golden cup
		// score.
		Assert.True(score > CONST.GOLDEN_CUP_PTS * 0.6f, "score " + score);
		// The best combo equals the whole score, so the run was one unbroken drift.
		Assert.Equal(score, GameRun.Float(CONST.KEY_RACE_BEST_COMBO));
		Assert.True(GameRun.Float(CONST.KEY_RACE_TIME_LEFT) > 100);
		Assert.Equal(44, GameRun.Int(CONST.KEY_RACE_TOP_SPEED));
		// The stored end time must come more than 30 s after the start time.
		Assert.True(GameRun.Float(CONST.KEY_RACE_END_TIME) > GameRun.Float(CONST.KEY_RACE_START_TIME) + 30);

		// After the finish the replay plays, and the touch skips it to the results.
		run.Do("release", "wait 12");
		Assert.Contains("sprite text replay_ui: Replay", run.Show());
		run.Do("touch", "wait 3.1");
		Assert.Equal("race_results", run.Scene);
		// No message sent during the race went without a receiver.
		Assert.DoesNotContain(run.Log, l => l.Contains("has no receiver"));
	}

	[Fact]
	public void TheCountdownStartsTheRaceAndTheCarWaitsForIt() {
		GameRun run = AtTrack();
		// The first countdown message appears 8.5 s after the intro is skipped, and each one after
		// it lasts 1 s.
		run.Do("hold", "wait 8.5");
		Assert.Equal(HUDMessages.CountDown3, Hud(run, "message_text"));
		Vector3 start = GameController.GetInstance().GetPlayer().transform.position;
		run.Do("wait 1");
		Assert.Equal(HUDMessages.CountDown2, Hud(run, "message_text"));
		run.Do("wait 1");
		Assert.Equal(HUDMessages.CountDown1, Hud(run, "message_text"));
		// The throttle is held from the start, yet the car has not moved through the countdown.
		Assert.Equal(start, GameController.GetInstance().GetPlayer().transform.position);
		Assert.Equal(GameState.GameCountDown, GameController.GetInstance().GameCurrentState);
		run.Do("wait 1");
		Assert.Equal(HUDMessages.CountDown0, Hud(run, "message_text"));
		run.Do("wait 1");
		Assert.Equal("", Hud(run, "message_text"));
		// One second after the last count the message clears and the car moves.
		Assert.NotEqual(start, GameController.GetInstance().GetPlayer().transform.position);
	}

	[Fact]
	public void WhenTheTimeRunsOutTheRaceEndsWithNoScore() {
		GameRun run = Racing();
		// 20 s plus 159 s is 179 s of the 180 s limit, so the race is still running. About one
		// more second runs the clock out.
		run.Do("hold", "tilt 0.5", "wait 20", "tilt 0", "wait 159");
		Assert.Equal(GameState.GameRunning, GameController.GetInstance().GameCurrentState);
		run.Do("wait 1.1");
		Assert.Equal(HUDMessages.TimesUp, Hud(run, "message_text"));
		Assert.True(GameController.GetInstance().TotalScore > 0);
		// A timed-out race stores no score, no time left and finish type 0, even though points
		// were scored during the race.
		Assert.Equal(0f, GameRun.Float(CONST.KEY_RACE_SCORE));
		Assert.Equal(0f, GameRun.Float(CONST.KEY_RACE_TIME_LEFT));
		Assert.Equal(0, GameRun.Int(CONST.KEY_RACE_FINISH_TYPE));
	}

	[Fact]
	public void DriftPointsComeOnlyInTheZoneAndGoToTheScoreAfterTheComboDelay() {
		GameRun run = Racing();
		carController car = GameController.GetInstance().GetPlayer();
		run.Do("hold", "wait 10");
		// Straight on, the car is too fast and does not slide.
		Assert.True(car.MySpeed > CONST.SPEED_MAX);
		Assert.Equal(0f, car.CurrentCombo);
		run.Do("tilt 0.5", "wait 6");
		Assert.True(car.MySpeed < CONST.SPEED_MAX);
		float combo = car.CurrentCombo;
		// Steering slows the car below SPEED_MAX, and drift points then build in the combo.
		Assert.True(combo > 1000);
		Assert.Equal("Combo " + (int)combo, Hud(run, "combo_text"));
		// Points stay in the combo and are not added to the total while the drift goes on.
		Assert.Equal(0, GameController.GetInstance().TotalScore);
		// Straightening up ends the drift. Within 2.5 s the combo moves into the total and the
		// crowd cheer plays.
		string[] cheer = run.Do("tilt 0", "wait 2.5").Where(l => l.Contains("ingame_crowd01")).ToArray();
		Assert.Equal(0f, car.CurrentCombo);
		Assert.True(GameController.GetInstance().TotalScore >= (int)combo);
		Assert.Equal(GameController.GetInstance().TotalScore, (int)car.bestCombo);
		Assert.NotEmpty(cheer);
	}

	[Fact]
	public void PauseHoldsTheClockTheCarAndTheEngineAndQuitLeavesTheRaceUnfinished() {
		GameRun run = Racing();
		run.Do("hold", "tilt 0.5", "wait 3");
		// Pausing stops the engine sound.
		Assert.Contains("[sound stopped] Audio/InGame/carengine_01", run.Do("tap Pause"));
		carController car = GameController.GetInstance().GetPlayer();
		Vector3 pos = car.transform.position;
		string time = Hud(run, "timer_text");
		Assert.Contains("control Resume", run.Show());
		run.Do("wait 3");
		Assert.Equal(GameState.GamePaused, GameController.GetInstance().GameCurrentState);
		// While paused the clock and the car both stay where they were.
		Assert.Equal(time, Hud(run, "timer_text"));
		Assert.Equal(pos, car.transform.position);
		// Resuming restarts the engine loop at volume 0.4.
		Assert.Contains("[sound] Audio/InGame/carengine_01 at volume 0.4, looped", run.Do("tap Resume", "wait 2"));
		Assert.Contains("control Pause", run.Show());
		Assert.DoesNotContain("control Resume", run.Show());
		Assert.NotEqual(time, Hud(run, "timer_text"));
		Assert.NotEqual(pos, car.transform.position);

		// Left from the pause, a drift race scores nothing and offers to try again.
		run.Do("tap Pause", "tap Quit", "release", "wait 11.5", "touch", "wait 5.2");
		Assert.Equal("race_results", run.Scene);
		Assert.Contains("sprite text popup_body: You did not finished / the race. Try again?", run.Show());
		// A race left this way scores 0 and offers another try.
		Assert.Contains("sprite text race_total_text: 0", run.Show());
	}

	[Fact]
	public void LeavingAPracticeRunPlaysItsReplayAndOffersItsBestCombo() {
		GameRun run = Racing("Practice");
		carController car = GameController.GetInstance().GetPlayer();
		run.Do("hold", "tilt 0.5", "wait 46");
		// In practice the laps do not end the run; it is left from the pause.
		Assert.Contains("Lap 3 of 3", run.Log);
		Assert.Equal(GameState.GameRunning, GameController.GetInstance().GameCurrentState);
		run.Do("tap Pause", "tap Quit", "release", "wait 16");
		Assert.Equal(GameState.GameReplay, GameController.GetInstance().GameCurrentState);
		// Practice leaves finish type 0 but still stores the best combo.
		Assert.Equal(0, GameRun.Int(CONST.KEY_RACE_FINISH_TYPE));
		float best = GameRun.Float(CONST.KEY_RACE_BEST_COMBO);
		Assert.True(best > 10000, "best combo " + best);
		// The car, no longer driven, goes round the recorded loop at the recorded speed.
		Vector3 before = car.transform.position;
		run.Do("wait 1");
		// During the replay the car covers more than 8 m in 1 s and stays above SPEED_MIN.
		Assert.True(Vector3.Distance(before, car.transform.position) > 8);
		Assert.True(car.MySpeed > CONST.SPEED_MIN);
		// Its distance from (31, 0, 9) stays between 20 and 33, so it keeps to the recorded loop.
		Assert.InRange(Vector3.Distance(new Vector3(31, 0, 9), car.transform.position), 20f, 33f);
		// The camera watches from the nearest replay point, with the replay's field of view.
		Assert.Contains(Camera.main.transform.position, Enumerable.Range(1, 4).Select(i => GameObject.Find("replaypoint_" + i).transform.position));
		Assert.Equal(15f, Camera.main.fieldOfView);
		run.Do("wait 43");
		Assert.Equal("race_results", run.Scene);
		run.Do("wait 4.1");
		Assert.Contains("sprite text popup_body: Submit your Best Combo / to the leaderboard?", run.Show());
		// The practice results show the stored best combo with PTS.
		Assert.Contains("sprite text combo_text: " + best + " PTS", run.Show());
	}
}
