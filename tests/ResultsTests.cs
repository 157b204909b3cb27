/*
 * Loads the race results screen either after a real race or with results written straight into
 * preferences. The tests check how time left rolls into the score, the place pop-ups, car and
 * track unlocks, the career total and the offer to submit. Results writes the same keys a race
 * would and then loads the scene. Its before callback runs after those writes, so it can add or
 * override keys.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultsTests {
	// The results of a race on that track (0 to 4) at the stored difficulty, as the race stores them.
	static GameRun Results(int track, float score, float timeLeft, int finishType = 1, string mode = "driftmode", System.Action before = null) {
		GameRun run = GameRun.AtMainMenu();
		int diff = PlayerPrefs.GetInt(CONST.KEY_DIFFICULTY_LEVEL, 0);
		// InitProperty reads the stored difficulty and the track, so the results are judged
		// against that track's thresholds.
		CONST.InitProperty(diff, track);
		PlayerPrefs.SetString(CONST.KEY_DRIFT_TYPE, mode);
		PlayerPrefs.SetString(CONST.KEY_TRACK_NAME, new[] { CONST.TRACK1, CONST.TRACK2, CONST.TRACK3, CONST.TRACK4, CONST.TRACK5 }[track]);
		PlayerPrefs.SetString(CONST.KEY_LOADED_TRACK, "track_" + (track + 1));
		PlayerPrefs.SetFloat(CONST.KEY_RACE_SCORE, score);
		PlayerPrefs.SetFloat(CONST.KEY_RACE_TIME_LEFT, timeLeft);
		PlayerPrefs.SetInt(CONST.KEY_RACE_FINISH_TYPE, finishType);
		// Each career starts at 1000 points, stored under the difficulty's own key.
		PlayerPrefs.SetFloat(CONST.KEY_CAREER_TOTAL + diff, 1000);
		if (before != null) before();
		run.Do("load race_results", "wait 0.1");
		return run;
	}

	static string Body(GameRun run) {
		string line = run.Show().FirstOrDefault(l => l.StartsWith("sprite text popup_body: "));
		return line == null ? null : line.Substring("sprite text popup_body: ".Length);
	}

	static string Text(GameRun run, string name) {
		return run.Show().First(l => l.StartsWith("sprite text " + name + ": ")).Substring(("sprite text " + name + ": ").Length);
	}

	[Fact]
	public void AWonRaceWalksThroughTheUnlocksToTheSubmittedScore() {
		GameRun run = GameRun.AtTrackSelection();
		run.Do("tap StartRace", "wait 2", "touch", "wait 11.6", "hold", "tilt 0.5", "wait 50", "release", "wait 12", "touch", "wait 3.1");
		Assert.Equal("race_results", run.Scene);
		// Back does nothing while the results are still counting.
		run.Do("tap Back");
		Assert.Equal("race_results", run.Scene);
		run.Do("wait 17");
		// The pop-ups come one after another, each one opened by closing the one before.
		Assert.Equal("Congratulations! / You finished in first place.", Body(run));
		run.Do("tap popup_close");
		Assert.Equal("Congratulations! / You unlocked a new car.", Body(run));
		run.Do("tap popup_close");
		Assert.Equal("Congratulations! / You unlocked a new track.", Body(run));
		Assert.False(UnlockManager.GetInstance().IsLocked(UnlockKey.Unlock_Car2, 1));
		Assert.False(UnlockManager.GetInstance().IsLocked(UnlockKey.Unlock_Track2, 1));
		// The newly unlocked track is remembered as 1, which track selection then shows first.
		Assert.Equal(1, GameRun.Int(CONST.KEY_UNLOCKED_TRACK));
		run.Do("tap popup_close");
		Assert.Equal("Submit your score / to the leaderboard?", Body(run));
		run.Do("tap popup_yes", "wait 0.1", "type Ace Driver!");
		float total = GameRun.Float(CONST.KEY_RACE_SCORE);
		// The typed "Ace Driver!" is shown as AceDriver, without the space or the mark.
		Assert.Contains("sprite text leaderboard_name: AceDriver", run.Show());
		Assert.Contains("sprite text leaderboard_score: " + total, run.Show());
		// The career total for difficulty 1 is exactly this race's total, since this career had no
		// earlier races.
		Assert.Equal(total, GameRun.Float(CONST.KEY_CAREER_TOTAL + "1"));
		run.Do("tap Submit", "wait 2");
		Assert.Equal("leader_board", run.Scene);
		Assert.Contains("sprite text popup_body: Sorry, your device / is offline. Submit your score / locally instead?", run.Show());

		// Back on the car and track selection, the new car and track are open.
		run.Do("tap popup_no", "load car_selection", "wait 1.5", "tap popup_no", "tap ChangeCarRight");
		Assert.DoesNotContain("control locked", run.Show());
		run.Do("load track_selection", "wait 1.5");
		Assert.Contains("texture bg: Images/track_selection/trackselect_amateur_driftmode", run.Show());
		Assert.DoesNotContain("control locked", run.Show());
	}

	[Fact]
	public void TheTimeLeftRollsDownIntoAHundredPointsASecond() {
		// 5000 points with 12.7 s left.
		GameRun run = Results(0, 5000, 12.7f, 1);
		Assert.Contains("[sound] Audio/UI/rolling_sound at volume 1", run.Log);
		Assert.Equal("", Text(run, "race_total_text"));
		run.Do("wait 0.5");
		// Halfway through the roll the clock still shows 0:06 left.
		Assert.Equal("0:06", Text(run, "time_left_text"));
		run.Do("wait 1");
		// 12 whole seconds at 100 points each gives 5000 + 1200 = 6200, and the 0.7 s is dropped.
		// With the career's 1000 the current total is 7200.
		Assert.Equal("6200", Text(run, "race_total_text"));
		Assert.Equal("7200", Text(run, "current_total_text"));
		Assert.Equal(7200f, GameRun.Float(CONST.KEY_CAREER_TOTAL + "1"));
		Assert.Equal(6200f, GameRun.Float(CONST.KEY_RACE_SCORE));
		// The buttons answer with the locked sound until the unlock steps begin.
		Assert.Contains("[sound] Audio/UI/locked_sound at volume 0.4", run.Do("tap Continue"));
		run.Do("wait 2", "tap popup_no", "tap popup_no", "tap Continue", "wait 2");
		Assert.Equal("track_selection", run.Scene);
	}

	[Fact]
	public void ReturningFromTheLeaderboardAddsTheRaceToTheCareerOnce() {
		// The career total becomes 1000 + 30000 = 31000. That lies between the 25000 bronze and
		// 50000 golden thresholds, which gives third place.
		GameRun run = Results(0, 30000, 0, 1);
		Assert.Equal("31000", Text(run, "current_total_text"));
		run.Do("wait 2.1");
		Assert.Equal("Congratulations! / You finished in third place.", Body(run));
		// Typing nothing before Submit makes the stored name Not_Valid_Name.
		run.Do("tap popup_close", "tap popup_close", "tap popup_yes", "wait 0.1", "type ", "tap Submit", "wait 2");
		Assert.Equal("Not_Valid_Name", GameRun.Str(CONST.KEY_PLAYER_NAME));
		run.Do("wait 1", "tap popup_no", "tap Back", "wait 3");
		Assert.Equal("race_results", run.Scene);
		Assert.Equal("31000", Text(run, "current_total_text"));
		// Coming back from the leaderboard leaves 31000, so the race is not added again.
		Assert.Equal(31000f, GameRun.Float(CONST.KEY_CAREER_TOTAL + "1"));
		Assert.Null(Body(run));
		Assert.Contains("[sound] Audio/UI/select_sound at volume 0.4", run.Do("tap Leaderboard"));
	}

	[Fact]
	public void SecondPlaceUnlocksTheNextTrackAndOffersToSubmit() {
		// 80000 on the second track gives second place. That opens the next track but not the car.
		GameRun run = Results(1, 80000, 0, 1);
		run.Do("wait 2.1");
		Assert.Equal("Congratulations! / You finished in second place.", Body(run));
		run.Do("tap popup_close");
		Assert.Equal("Congratulations! / You unlocked a new track.", Body(run));
		Assert.False(UnlockManager.GetInstance().IsLocked(UnlockKey.Unlock_Track3, 1));
		Assert.True(UnlockManager.GetInstance().IsLocked(UnlockKey.Unlock_Car3, 1));
		run.Do("tap popup_close");
		Assert.Equal("Submit your score / to the leaderboard?", Body(run));
	}

	[Fact]
	public void BelowTheCupsOrUnfinishedOffersToTryAgain() {
		GameRun run = Results(0, 100, 0, 1);
		run.Do("wait 2.1");
		// 100 points is below every cup, which gives the try-again pop-up. Answering no still
		// offers to submit.
		Assert.Equal("Sorry! You did not finish / in the Top 3. Would you / like to try again?", Body(run));
		run.Do("tap popup_no");
		Assert.Equal("Submit your score / to the leaderboard?", Body(run));

		// Finish type 0 means unfinished. Yes reloads the stored track_1.
		run = Results(0, 0, 0, 0);
		run.Do("wait 2.1");
		Assert.Equal("You did not finished / the race. Try again?", Body(run));
		run.Do("tap popup_yes", "wait 2");
		Assert.Equal("track_1", run.Scene);
	}

	[Fact]
	public void TheBonusCarComesOnceEveryTracksCarIsWon() {
		GameRun run = Results(4, 500000, 0, 1, "driftmode", () => {
			// Marks the first four tracks' winning keys as 1 so that only the fifth track's win is
			// missing.
			foreach (string track in new[] { CONST.TRACK1, CONST.TRACK2, CONST.TRACK3, CONST.TRACK4 }) PlayerPrefs.SetInt(track + "1_1", 1);
		});
		run.Do("wait 2.1", "tap popup_close");
		Assert.Equal("Congratulations! / You unlocked a new car.", Body(run));
		Assert.Equal(1, GameRun.Int(CONST.TRACK5 + "1_1"));
		run.Do("tap popup_close");
		// Winning the fifth track stores its key, and the bonus car follows the new-car pop-up.
		Assert.Equal("Congratulation! / You unlocked the Drift / Mania champion bonus car.", Body(run));
		Assert.False(UnlockManager.GetInstance().IsLocked(UnlockKey.Unlock_Car7, 1));
		run.Do("tap popup_close", "tap popup_no", "wait 2");
		Assert.Equal("congrats_page", run.Scene);
	}

	[Fact]
	public void PracticeShowsTheBestComboTheTimeAndTopSpeed() {
		GameRun run = Results(0, 0, 0, 1, "practicemode", () => {
			PlayerPrefs.SetFloat(CONST.KEY_RACE_BEST_COMBO, 4321);
			PlayerPrefs.SetInt(CONST.KEY_RACE_TOP_SPEED, 52);
			PlayerPrefs.SetFloat(CONST.KEY_RACE_START_TIME, 10);
			PlayerPrefs.SetFloat(CONST.KEY_RACE_END_TIME, 85);
		});
		Assert.Equal("4321 PTS", Text(run, "combo_text"));
		// An end time of 85 minus a start time of 10 is 75 s, shown as 1:15.
		Assert.Equal("1:15", Text(run, "time_text"));
		Assert.Equal("52 MPH", Text(run, "top_speed_text"));
		// Practice results show no score text.
		Assert.DoesNotContain(run.Show(), l => l.StartsWith("sprite text score_text"));
	}
}
