using System.Collections;
using UnityEngine;

/// <summary>
/// The leaderboard screen: the best entries of the track in KEY_TRACK_INDEX and the mode in
/// KEY_DRIFT_TYPE, highest first. A score that Submit flagged is added once. The local board is
/// kept in PlayerPrefs; the online and events boards need the game's server, so without a network
/// the screen offers to switch to the local board.
/// </summary>
public class LeaderBoardController : UIController {
	private const int MAX_ENTRIES = 10;

	public SpriteText boardText;

	private string prevScene;
	private string boardKey;
	private bool submitScore;

	public override void Start() {
		base.Start();
		Invoke("HideLoadingScreen", 1);

		prevScene = PlayerPrefs.GetString(CONST.KEY_PREV_SCENE, CONST.MAIN_MENU);
		string driftType = PlayerPrefs.GetString(CONST.KEY_DRIFT_TYPE, CONST.DEFAULT_DRIFT_TYPE);
		boardKey = "LeaderBoard_" + PlayerPrefs.GetInt(CONST.KEY_TRACK_INDEX, 0) + "_" + driftType;
		submitScore = PlayerPrefs.GetInt(CONST.KEY_SUBMIT_SCORE, 0) == 1;
		boardText.Text = string.Empty;

		if(PlayerPrefs.GetInt(CONST.KEY_LEADER_BOARD_TYPE, 0) == (int)LeaderBoardType.LOCAL) {
			ShowLocalBoard();
		} else if(iPhoneSettings.internetReachability == iPhoneNetworkReachability.NotReachable) {
			string msg = submitScore ? PopUpBodyText.ConnectError : PopUpBodyText.SwitchToLocal;
			PopUpManager.GetInstance().ShowYesNoPopUp(msg, gameObject, "OnSwitchToLocal", PopUpTitleId.PopUp_Title_LeaderBoard);
		}
	}

	private void OnSwitchToLocal(PopUpResponse pType) {
		if(pType == PopUpResponse.PopUp_Yes) {
			PlayerPrefs.SetInt(CONST.KEY_LEADER_BOARD_TYPE, (int)LeaderBoardType.LOCAL);
			ShowLocalBoard();
		}
	}

	private void ShowLocalBoard() {
		ArrayList entries = LoadEntries();
		if(submitScore) {
			bool drift = PlayerPrefs.GetString(CONST.KEY_DRIFT_TYPE, CONST.DEFAULT_DRIFT_TYPE) == CONST.DRIFT_TYPE1;
			float score = PlayerPrefs.GetFloat(drift ? CONST.KEY_RACE_SCORE : CONST.KEY_RACE_BEST_COMBO, 0f);
			AddEntry(entries, new ScoreInfo(PlayerPrefs.GetString(CONST.KEY_PLAYER_NAME, "Not_Valid_Name"), (long)score));
			SaveEntries(entries);
			// The flag is used once, so a second visit does not add the score again.
			PlayerPrefs.SetInt(CONST.KEY_SUBMIT_SCORE, 0);
			submitScore = false;
		}

		string text = string.Empty;
		for(int i = 0; i < entries.Count; i++) {
			ScoreInfo info = entries[i] as ScoreInfo;
			text += (i + 1) + ". " + info.userName + " " + info.userScore + "\n";
		}
		boardText.Text = text;
	}

	/// <summary>
	/// Puts the entry in its place, highest score first, and keeps the best MAX_ENTRIES.
	/// </summary>
	private void AddEntry(ArrayList entries, ScoreInfo entry) {
		int i = 0;
		while(i < entries.Count && (entries[i] as ScoreInfo).userScore >= entry.userScore) {
			i++;
		}
		entries.Insert(i, entry);
		if(entries.Count > MAX_ENTRIES) {
			entries.RemoveAt(MAX_ENTRIES);
		}
	}

	private ArrayList LoadEntries() {
		ArrayList entries = new ArrayList();
		int count = PlayerPrefs.GetInt(boardKey + "_count", 0);
		for(int i = 0; i < count; i++) {
			string name = PlayerPrefs.GetString(boardKey + "_name" + i, string.Empty);
			long score = long.Parse(PlayerPrefs.GetString(boardKey + "_score" + i, "0"));
			entries.Add(new ScoreInfo(name, score));
		}
		return entries;
	}

	private void SaveEntries(ArrayList entries) {
		PlayerPrefs.SetInt(boardKey + "_count", entries.Count);
		for(int i = 0; i < entries.Count; i++) {
			ScoreInfo info = entries[i] as ScoreInfo;
			PlayerPrefs.SetString(boardKey + "_name" + i, info.userName);
			PlayerPrefs.SetString(boardKey + "_score" + i, info.userScore.ToString());
		}
	}

	public void OnBack() {
		PlaySoundById(UISound.SELECT_SOUND);
		StartCoroutine(LoadLevelByName(prevScene));
	}
}
