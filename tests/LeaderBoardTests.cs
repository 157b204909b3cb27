/*
 * Drives the leaderboard screen through GameRun while the device is offline. Scores reach the
 * board through stored preferences, either set directly by Submitted or by playing through the
 * race results. The tests then read the board text back from the screen. While offline, each
 * online board offers the local one instead, and the local board keeps only the ten highest
 * entries, highest first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LeaderBoardTests {
	/// <summary>
	/// Returns the board text that follows its label. First throws when no board_text sprite is
	/// shown, so call this only once the leaderboard scene is up.
	/// </summary>
	static string Board(GameRun run) {
		return run.Show().First(l => l.StartsWith("sprite text board_text: ")).Substring("sprite text board_text: ".Length);
	}

	// A submitted score reaches the leaderboard screen: drift mode on the beginner track.
	static GameRun Submitted(string name, float score, int boardType, GameRun run = null) {
		// Passing in an earlier run makes several submissions pile up on one local board, which
		// the ten-entry test needs.
		run = run ?? GameRun.AtMainMenu();
		PlayerPrefs.SetInt(CONST.KEY_LEADER_BOARD_TYPE, boardType);
		PlayerPrefs.SetString(CONST.KEY_DRIFT_TYPE, CONST.DRIFT_TYPE1);
		PlayerPrefs.SetInt(CONST.KEY_TRACK_INDEX, 0);
		PlayerPrefs.SetString(CONST.KEY_PLAYER_NAME, name);
		PlayerPrefs.SetFloat(CONST.KEY_RACE_SCORE, score);
		// The submit flag makes the freshly loaded leaderboard take the stored name and score as a
		// new entry.
		PlayerPrefs.SetInt(CONST.KEY_SUBMIT_SCORE, 1);
		run.Do("load leader_board", "wait 0.1");
		return run;
	}

	[Fact]
	public void ASubmittedScoreIsShownOnceAndBackReturnsToTheResults() {
		GameRun run = GameRun.AtMainMenu();
		CONST.InitProperty(1, 0);
		PlayerPrefs.SetString(CONST.KEY_DRIFT_TYPE, CONST.DRIFT_TYPE1);
		PlayerPrefs.SetInt(CONST.KEY_TRACK_INDEX, 0);
		PlayerPrefs.SetFloat(CONST.KEY_RACE_SCORE, 30000);
		PlayerPrefs.SetInt(CONST.KEY_RACE_FINISH_TYPE, 1);
		// The two closes dismiss the result pop-ups and yes accepts the offer to submit. The short
		// wait lets the name entry appear before the name is typed.
		run.Do("load race_results", "wait 2.2", "tap popup_close", "tap popup_close", "tap popup_yes", "wait 0.1", "type Zed", "tap Submit", "wait 3");
		Assert.Equal("leader_board", run.Scene);
		Assert.Contains("sprite text popup_body: Sorry, your device / is offline. Submit your score / locally instead?", run.Show());
		run.Do("tap popup_yes");
		Assert.Equal("1. Zed 30000 / ", Board(run));
		// Accepting the local fallback stores the local board type and clears the submit flag, so
		// the same score is not entered a second time.
		Assert.Equal((int)LeaderBoardType.LOCAL, GameRun.Int(CONST.KEY_LEADER_BOARD_TYPE));
		Assert.Equal(0, GameRun.Int(CONST.KEY_SUBMIT_SCORE));

		run.Do("tap Back", "wait 3");
		Assert.Equal("race_results", run.Scene);
		Assert.Null(run.Show().FirstOrDefault(l => l.StartsWith("sprite text popup_body")));
		run.Do("tap Leaderboard", "wait 3");
		Assert.Equal("1. Zed 30000 / ", Board(run));
	}

	[Fact]
	public void TheBoardKeepsTheTenBestHighestFirst() {
		GameRun run = null;
		// Each score is (i % 4) * 1000 + i. That puts P11 (3011), P7 (3007) and P3 (3003) first,
		// P8 (8) tenth, and drops P4 (4) as the eleventh.
		for (int i = 1; i <= 11; i++) run = Submitted("P" + i, (i % 4) * 1000 + i, 1, run);
		string[] lines = Board(run).Split(new[] { " / " }, System.StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal(10, lines.Length);
		Assert.Equal("1. P11 3011", lines[0]);
		Assert.Equal("2. P7 3007", lines[1]);
		Assert.Equal("10. P8 8", lines[9]);
	}

	[Fact]
	public void WithoutANetworkTheOnlineBoardOffersTheLocalOne() {
		GameRun run = Submitted("Amy", 500, 0);
		Assert.Contains("sprite text popup_body: Sorry, your device / is offline. Submit your score / locally instead?", run.Show());
		run.Do("tap popup_no");
		// Declining the fallback leaves the board empty and keeps the online board type stored.
		Assert.Equal("", Board(run));
		Assert.Equal(0, GameRun.Int(CONST.KEY_LEADER_BOARD_TYPE));

		run = GameRun.AtTrackSelection("Practice");
		// Board type 2 gives a different offline pop-up than type 0, reached here from the
		// Practice track selection.
		PlayerPrefs.SetInt(CONST.KEY_LEADER_BOARD_TYPE, 2);
		run.Do("tap BestScore", "wait 3");
		Assert.Contains("sprite text popup_body: Unable to connect. / Switch to Local?", run.Show());
		run.Do("tap popup_yes");
		Assert.Equal("", Board(run));
		run.Do("tap Back", "wait 3");
		Assert.Equal("track_selection", run.Scene);
	}
}
