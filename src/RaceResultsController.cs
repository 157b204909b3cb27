/*
 * Shows the results screen after a race, in one of two layouts picked by the stored drift type,
 * and walks the player through rewards. Awake reads the race figures and settings from PlayerPrefs
 * and finds the text objects for the chosen layout. Start fills them in and saves the new totals,
 * unless the previous scene was the leaderboard. In the timed layout, Update counts the remaining
 * time down first. UnlockItems then runs as a step machine driven by popup callbacks, and it can
 * end in a name entry that FixedUpdate handles through the on-screen keyboard.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class RaceResultsController : UIController
{
	public GameObject leaderBoardPopUp;
	
	public SpriteText leaderBoardName;
	
	public SpriteText leaderBoardScore;
	
	public UIButton editBTN;
	
	public UIButton submitBTN;
	
	private string _trackName;
	
	private string _driftType;
	
	private float _raceScore;
	
	private float _raceTimeLeft;
	
	private float _raceBestCombo;
	
	private float _raceTopSpeed;
	
	private float _raceStartTime;
	
	private float _raceEndTime;
	
	private long _careerTotal;
	
	private float _raceTotal;
	
	private int _diffLevel;
	
	private GameObject driftModeTexts;
	
	private GameObject practiceModeTexts;
	
	private SpriteText _bronzeCupText;
	
	private SpriteText _currentTotalText;
	
	private SpriteText _goldenCupText;
	
	private SpriteText _raceTotalText;
	
	private SpriteText _scoreText;
	
	private SpriteText _silverCupText;
	
	private SpriteText _timeLeftText;
	
	private SpriteText _comboText;
	
	private SpriteText _timeText;
	
	private SpriteText _topSpeedText;

	private	bool _doTimerSimulation;

	private UnlockManager _unlockManager;
	
	private const string ASSETS_PATH = "Images/race_results/";
	
	private GameObject _rollingSound;
	
	/// <summary>
	/// Starts true. The back, continue and leaderboard handlers refuse input until UnlockItems runs
	/// or Start sees a return from the leaderboard.
	/// </summary>
	private bool _buttonLocked = true;
	
	private bool openKeyBoard;
	
	private string textInput = "Enter Name";
	
	/// <summary>
	/// Non-null only while a name entry is open. FixedUpdate clears it once the text is handled, so
	/// each entry is processed only once.
	/// </summary>
	private iPhoneKeyboard keyboard;

    /// <summary>
    /// Counts how many times UnlockItems has run for a cup result. Each popup callback calls
    /// UnlockItems again, which moves it forward one step.
    /// </summary>
    private int unlockStep;
	
	public override void Awake()
	{
		base.Awake ();
		
		GameUtil.AdjustGUITexture(UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)));

		_trackName = PlayerPrefs.GetString(CONST.KEY_TRACK_NAME, CONST.DEFAULT_TRACK);
		_driftType = PlayerPrefs.GetString(CONST.KEY_DRIFT_TYPE, CONST.DEFAULT_DRIFT_TYPE);
		_diffLevel = PlayerPrefs.GetInt(CONST.KEY_DIFFICULTY_LEVEL, 0);

		_raceScore = PlayerPrefs.GetFloat(CONST.KEY_RACE_SCORE, 0f);
		_raceTimeLeft = PlayerPrefs.GetFloat(CONST.KEY_RACE_TIME_LEFT, 0f);
		
		_raceBestCombo = PlayerPrefs.GetFloat(CONST.KEY_RACE_BEST_COMBO, 0f);
		_raceTopSpeed = PlayerPrefs.GetInt(CONST.KEY_RACE_TOP_SPEED, 0);
		_raceStartTime = PlayerPrefs.GetFloat(CONST.KEY_RACE_START_TIME, 0f);
		_raceEndTime = PlayerPrefs.GetFloat(CONST.KEY_RACE_END_TIME, 0f);
		
		// The career total is kept per difficulty, so difficulty 2 reads the key KEY_CAREER_TOTAL
		// followed by "2". It is stored as a float and truncated to a long here.
		_careerTotal = (long)PlayerPrefs.GetFloat(CONST.KEY_CAREER_TOTAL+_diffLevel, 0f);

		
		driftModeTexts = GameObject.Find("drift_result_text");
		
		practiceModeTexts = GameObject.Find("practice_result_text");
		
		// Only the text group for the current mode is looked up; the other group is deactivated.
		// Fields for the unused layout stay null, so every later use is guarded by the same
		// drift-type test.
		if(_driftType == CONST.DRIFT_TYPE1)
		{
			_bronzeCupText = GameObject.Find("bronze_cup_text").GetComponent<SpriteText>();
			_currentTotalText = GameObject.Find("current_total_text").GetComponent<SpriteText>();
			_goldenCupText = GameObject.Find("golden_cup_text").GetComponent<SpriteText>();
			_raceTotalText = GameObject.Find("race_total_text").GetComponent<SpriteText>();
			_scoreText = GameObject.Find("score_text").GetComponent<SpriteText>();
			_silverCupText = GameObject.Find("silver_cup_text").GetComponent<SpriteText>();
			_timeLeftText = GameObject.Find("time_left_text").GetComponent<SpriteText>();
			
			practiceModeTexts.SetActiveRecursively(false);
		}
		else
		{
			_comboText = GameObject.Find("combo_text").GetComponent<SpriteText>();
			_timeText = GameObject.Find("time_text").GetComponent<SpriteText>();
			_topSpeedText = GameObject.Find("top_speed_text").GetComponent<SpriteText>();
			
			driftModeTexts.SetActiveRecursively(false);
		}
		
		_unlockManager = UnlockManager.GetInstance();
		
		// The buttons call their handlers by method name, so renaming OnEdit or OnSubmit silently
		// breaks them.
		editBTN.scriptWithMethodToInvoke = this;
		editBTN.methodToInvoke = "OnEdit";
		
		submitBTN.scriptWithMethodToInvoke = this;
		submitBTN.methodToInvoke = "OnSubmit";
		
		driftModeTexts.transform.localScale = new Vector3(CONST.DELTA_RATIO, 1f, 1f);
		practiceModeTexts.transform.localScale = new Vector3(CONST.DELTA_RATIO, 1f, 1f);
		leaderBoardPopUp.transform.localScale = new Vector3(CONST.DELTA_RATIO, 1f, 1f);
		// The leaderboard name popup starts hidden. FixedUpdate shows it by sending Hide with
		// false.
		leaderBoardPopUp.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
	}
	
	public override void Start()
	{
		base.Start();
		
		Invoke("HideLoadingScreen", 1f);
	
		GameObject bgObj = GameObject.Find("bg");
		
		// Both images are loaded by building a Resources path from stored strings. For example,
		// the track image is loaded from Images/race_results/raceresults_ followed by the track
		// name.
		string assetName = ASSETS_PATH + "raceresults_background_"+_driftType;
		
		bgObj.guiTexture.texture = Resources.Load(assetName, typeof(Texture)) as Texture;
		
		bgObj = GameObject.Find ("track_name");
		
		assetName = ASSETS_PATH + "raceresults_"+_trackName;
		
		bgObj.guiTexture.texture = Resources.Load(assetName, typeof(Texture)) as Texture;
		
		string prevScene = PlayerPrefs.GetString(CONST.KEY_PREV_SCENE, CONST.MAIN_MENU);
		
		if(_driftType == CONST.DRIFT_TYPE1)
		{
			_scoreText.Text = _raceScore.ToString();
			
			_timeLeftText.Text = GameUtil.getFormattedTime(_raceTimeLeft);
			
			_goldenCupText.Text = CONST.GOLDEN_CUP_PTS.ToString()+" pts";
			
			_silverCupText.Text = CONST.SILVER_CUP_PTS.ToString()+" pts";
			
			_bronzeCupText.Text = CONST.BRONZE_CUP_PTS.ToString()+" pts";
			
			// The time bonus counts whole seconds only. A score of 5000 with 12.7 s left gives
			// 5000 + 12 × 100 = 6200.
			_raceTotal = _raceScore + ((int)_raceTimeLeft *100);

			if(_raceTimeLeft > 0)
			{
				// With time left, the totals are blanked and shown later by Update. Update also
				// schedules UnlockItems then.
				_doTimerSimulation = true;

				_raceTotalText.Text = string.Empty;
				
				_currentTotalText.Text = string.Empty;

				_rollingSound = Instantiate(Resources.Load("Prefabs/UI/RollingSoundPref")) as GameObject;
			}
			else
			{
				// On a return from the leaderboard the stored career total already holds this race.
				long updatedCareerTotal = (prevScene != CONST.LEADER_BOARD) ? (long)(_careerTotal + _raceTotal) : _careerTotal;
				
				_raceTotalText.Text = _raceTotal.ToString();
				
				_currentTotalText.Text = updatedCareerTotal.ToString();
				
				if(prevScene != CONST.LEADER_BOARD)
				{
					Invoke("UnlockItems", 2f);
				}
				else
				{
					_buttonLocked = false;
				}
			}
		}
		else
		{
			float totalDuration = _raceEndTime - _raceStartTime;
			
			_comboText.Text = _raceBestCombo.ToString()+" PTS";
			
			_timeText.Text =  GameUtil.getFormattedTime(totalDuration);
			
			_topSpeedText.Text = _raceTopSpeed.ToString()+" MPH";
			
			if(prevScene != CONST.LEADER_BOARD)
			{
				Invoke("UnlockItems", 4f);
			}
			else
			{
				_buttonLocked = false;
			}
		}
			
		// The submit flag is cleared on every visit. OnSubmit sets it again just before it loads
		// the leaderboard.
		PlayerPrefs.SetInt(CONST.KEY_SUBMIT_SCORE, 0);
		
		PlayerPrefs.SetFloat(CONST.KEY_RACE_TIME_LEFT, 0f);
		
		// The save is skipped on a return from the leaderboard, so one race is not added to the
		// career total twice. In the other layout, _raceTotal is still 0 here, so the stored race
		// score becomes 0 and the career total keeps its value.
		if(prevScene != CONST.LEADER_BOARD)
		{
			PlayerPrefs.SetFloat(CONST.KEY_RACE_SCORE, _raceTotal);
			
			PlayerPrefs.SetFloat(CONST.KEY_CAREER_TOTAL+_diffLevel, _careerTotal + _raceTotal);
		}
	}
	
	public void FixedUpdate()
	{
		if(openKeyBoard)
		{
			openKeyBoard = false;
			
			iPhoneKeyboard.autorotateToLandscapeRight = true;
			textInput = PlayerPrefs.GetString(CONST.KEY_PLAYER_NAME, "Enter Name");
			// The keyboard opens from FixedUpdate rather than from the popup callback that asked
			// for it. It is pre-filled with the last saved name.
			keyboard =  iPhoneKeyboard.Open(textInput, iPhoneKeyboardType.ASCIICapable);
		}
		
		if(keyboard != null)
		{
			if (keyboard.done) {
				
				textInput = keyboard.text;
				print("Keyboard Text: " + textInput);
				
				leaderBoardPopUp.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
				string enteredName = string.Empty;
				// Splits on runs of non-word characters and joins the pieces back together, which
				// strips spaces and punctuation: "Ann Lee!" becomes "AnnLee". If nothing is left,
				// the fixed fallback name is used.
				string[] words = Regex.Split(textInput, @"\W+");
				foreach (string word in words) {
					print(word);
					if(word.Length >0)
					{
						enteredName +=word;
					}
				}
				
				if(enteredName.Length >0)
					textInput = enteredName;
				else
					textInput = "Not_Valid_Name";
				
				leaderBoardName.Text = textInput;
				
				// The timed mode offers its race total, including the time bonus, while the other
				// mode offers its best combo.
				if(_driftType == CONST.DRIFT_TYPE1)
					leaderBoardScore.Text = _raceTotal.ToString();
				else
					leaderBoardScore.Text = _raceBestCombo.ToString();
				

				PlayerPrefs.SetString(CONST.KEY_PLAYER_NAME, textInput);
				
				keyboard = null;
			}
		}
		
	}
	
	public override void Update() 
	{
		if(_doTimerSimulation)
		{
			// The remaining time drains ten times faster than real time, so 12.7 s left runs out
			// in about 1.27 s.
			_raceTimeLeft = _raceTimeLeft - Time.deltaTime*10f;
			
			if(_raceTimeLeft >=0)
			{
				_timeLeftText.Text = GameUtil.getFormattedTime(_raceTimeLeft);
			}
			else
			{
				// The career total shown is the one Start saved: the race total with the time bonus.
				long updatedCareerTotal = (long)(_careerTotal + _raceTotal);
				
				_raceTotalText.Text = _raceTotal.ToString();
				
				_currentTotalText.Text = updatedCareerTotal.ToString();
				
				_doTimerSimulation = false;

				Invoke("UnlockItems", 2f);
				
				Destroy(_rollingSound);
			}
		}
	}
	
	private void UnlockItems()
	{
		// Buttons unlock on the first step, but they take no touch while a popup is shown, so the
		// player leaves only once the popups are answered.
		_buttonLocked = false;

		// When the stored "wifi" value is 1, the buttons are freed but no reward or submit popups
		// are shown.
		if(PlayerPrefs.GetInt("wifi", 0) == 1)
			return;

		// Gold path: the first-place popup, then the car for this track, then either the bonus car
		// or the next track, then the offer to submit the score. Once unlockStep passes 3, further
		// calls do nothing in this branch.
		if(_raceTotal >= CONST.GOLDEN_CUP_PTS)
		{
		    if (unlockStep == 0)
		    {
                unlockStep++;
                PopUpManager.GetInstance().ShowInfoPopUp(PopUpBodyText.FirstPlace, gameObject, "OnPopUpDone", PopUpTitleId.PopUp_Title_Position);
                return;
            }
		    if (unlockStep == 1)
		    {
		        unlockStep++;
		        // UnlockCar and UnlockTrack either show a popup, whose callback re-enters here, or
		        // call UnlockItems directly. That direct call moves on to the next step at once
		        // when there is nothing to unlock.
		        UnlockCar();
		        return;
            }
		    if (unlockStep == 2)
		    {
		        unlockStep++;
				if(CanUnlockBonusCar())
				{
					PlayerPrefs.SetInt(CONST.KEY_SHOW_CONGRATS+_diffLevel, 1);
					
					// Setting the congrats flag here makes a later "no" to the submit offer open
					// the congrats page.
					_unlockManager.UnlockItem(UnlockKey.Unlock_Car7, _diffLevel);

					PopUpManager.GetInstance().ShowInfoPopUp(PopUpBodyText.UnlockedBonusCar, gameObject, "OnPopUpDoneForGameEnd", PopUpTitleId.PopUp_Title_Unlocked);
				}
				else
				{
					UnlockTrack();
				}
		        return;
            }
            if (unlockStep == 3)
		    {
		        unlockStep++;
                PopUpManager.GetInstance().ShowYesNoPopUp(PopUpBodyText.SubmitScore, gameObject, "OnPopUpLeaderBoard", PopUpTitleId.PopUp_Title_LeaderBoard);
                return;
            }
		}
        else if (_raceTotal >= CONST.SILVER_CUP_PTS || _raceTotal >= CONST.BRONZE_CUP_PTS)
		{
		    // Silver and bronze share one path: the place popup, then the next track, then the
		    // offer to submit the score.
		    if (unlockStep == 0)
		    {
                unlockStep++;
                if (_raceTotal < CONST.SILVER_CUP_PTS)
                {
                    PopUpManager.GetInstance().ShowInfoPopUp(PopUpBodyText.ThirdPlace, gameObject, "OnPopUpDone", PopUpTitleId.PopUp_Title_Position);
                }
                else
                {
                    PopUpManager.GetInstance().ShowInfoPopUp(PopUpBodyText.SecondPlace, gameObject, "OnPopUpDone", PopUpTitleId.PopUp_Title_Position);
                }

                return;
            }
		    if (unlockStep == 1)
		    {
		        unlockStep++;
		        UnlockTrack();
		        return;
            }
		    if (unlockStep == 2)
		    {
		        unlockStep++;
                PopUpManager.GetInstance().ShowYesNoPopUp(PopUpBodyText.SubmitScore, gameObject, "OnPopUpLeaderBoard", PopUpTitleId.PopUp_Title_LeaderBoard);
                return;
            }
		}
		else
		{
			// Below every cup threshold, unlockStep is not used. A finish type of 0 in the timed
			// mode offers a retry, and in the other mode it offers to submit the best combo. Any
			// other finish type offers a retry, and saying no to that leads to the submit offer in
			// OnPopUpTryAgain.
			int raceFinishType = PlayerPrefs.GetInt(CONST.KEY_RACE_FINISH_TYPE, 0);
			
			if(raceFinishType == 0)
			{
				if(_driftType == CONST.DRIFT_TYPE1)
				{
                    PopUpManager.GetInstance().ShowYesNoPopUp(PopUpBodyText.RaceNotFinished, gameObject, "OnPopUpTryAgain", PopUpTitleId.PopUp_Title_Position);
				}
				else
				{
                    PopUpManager.GetInstance().ShowYesNoPopUp(PopUpBodyText.SubmitBestCombo, gameObject, "OnPopUpLeaderBoard", PopUpTitleId.PopUp_Title_LeaderBoard);
				}
			}
			else
			{
                PopUpManager.GetInstance().ShowYesNoPopUp(PopUpBodyText.PositionFail, gameObject, "OnPopUpTryAgain", PopUpTitleId.PopUp_Title_Position);
			}
		}
	}
	
	/// <summary>
	/// The bonus car is offered only when the per-difficulty flags that UnlockCar sets exist for
	/// all five tracks and that car is still locked for this difficulty.
	/// </summary>
	private bool CanUnlockBonusCar()
	{
		if(PlayerPrefs.GetInt(CONST.TRACK1+_diffLevel+"_1", 0) ==1 &&
		   PlayerPrefs.GetInt(CONST.TRACK2+_diffLevel+"_1", 0) ==1 &&
		   PlayerPrefs.GetInt(CONST.TRACK3+_diffLevel+"_1", 0) ==1 &&
		   PlayerPrefs.GetInt(CONST.TRACK4+_diffLevel+"_1", 0) ==1 &&
		   PlayerPrefs.GetInt(CONST.TRACK5+_diffLevel+"_1", 0) ==1 &&
		   _unlockManager.IsLocked(UnlockKey.Unlock_Car7, _diffLevel)
		   )
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Unlocks the car tied to the track just raced if it is still locked, and records that track's
	/// flag for CanUnlockBonusCar. The flag is only written when the unlock happens here.
	/// </summary>
	private void UnlockCar()
	{
		bool unlocked = false;
		
		if((_trackName == CONST.TRACK1) && (_unlockManager.IsLocked(UnlockKey.Unlock_Car2, _diffLevel) ))
		{
			unlocked = true;
			_unlockManager.UnlockItem(UnlockKey.Unlock_Car2, _diffLevel);
			PlayerPrefs.SetInt(CONST.TRACK1+_diffLevel+"_1", 1);
		}
		
		if((_trackName == CONST.TRACK2) && (_unlockManager.IsLocked(UnlockKey.Unlock_Car3, _diffLevel)))
		{
			unlocked = true;
			_unlockManager.UnlockItem(UnlockKey.Unlock_Car3, _diffLevel);
			PlayerPrefs.SetInt(CONST.TRACK2+_diffLevel+"_1", 1);
		}
		
		if((_trackName == CONST.TRACK3) && (_unlockManager.IsLocked(UnlockKey.Unlock_Car4, _diffLevel)))
		{
			unlocked = true;
			_unlockManager.UnlockItem(UnlockKey.Unlock_Car4, _diffLevel);
			PlayerPrefs.SetInt(CONST.TRACK3+_diffLevel+"_1", 1);
		}
		
		if((_trackName == CONST.TRACK4) && (_unlockManager.IsLocked(UnlockKey.Unlock_Car5, _diffLevel)))
		{
			unlocked = true;
			_unlockManager.UnlockItem(UnlockKey.Unlock_Car5, _diffLevel);
			PlayerPrefs.SetInt(CONST.TRACK4+_diffLevel+"_1", 1);
		}
		
		if((_trackName == CONST.TRACK5) && (_unlockManager.IsLocked(UnlockKey.Unlock_Car6, _diffLevel)))
		{
			unlocked = true;
			_unlockManager.UnlockItem(UnlockKey.Unlock_Car6, _diffLevel);
			PlayerPrefs.SetInt(CONST.TRACK5+_diffLevel+"_1", 1);
		}
		
		if(unlocked)
        {
            PopUpManager.GetInstance().ShowInfoPopUp(PopUpBodyText.UnlockedCar, gameObject, "OnPopUpDone", PopUpTitleId.PopUp_Title_Unlocked);
        }
        else
        {
            UnlockItems();
        }
	}
	
	/// <summary>
	/// Unlocks the track after the one just raced and stores its number, 1 to 4, under
	/// KEY_UNLOCKED_TRACK. TRACK5 has no branch, so a gold or silver result on it goes straight to
	/// the next step.
	/// </summary>
	private void UnlockTrack()
	{
		bool unlocked = false;
		
		if((_trackName == CONST.TRACK1) && (_unlockManager.IsLocked(UnlockKey.Unlock_Track2, _diffLevel) ))
		{
			unlocked = true;
			PlayerPrefs.SetInt(CONST.KEY_UNLOCKED_TRACK, 1);
			_unlockManager.UnlockItem(UnlockKey.Unlock_Track2, _diffLevel);
		}
		
		if((_trackName == CONST.TRACK2) && (_unlockManager.IsLocked(UnlockKey.Unlock_Track3, _diffLevel)))
		{
			unlocked = true;
			PlayerPrefs.SetInt(CONST.KEY_UNLOCKED_TRACK, 2);
			_unlockManager.UnlockItem(UnlockKey.Unlock_Track3, _diffLevel);
		}
		
		if((_trackName == CONST.TRACK3) && (_unlockManager.IsLocked(UnlockKey.Unlock_Track4, _diffLevel)))
		{
			unlocked = true;
			PlayerPrefs.SetInt(CONST.KEY_UNLOCKED_TRACK, 3);
			_unlockManager.UnlockItem(UnlockKey.Unlock_Track4, _diffLevel);
		}
		
		if((_trackName == CONST.TRACK4) && (_unlockManager.IsLocked(UnlockKey.Unlock_Track5, _diffLevel)))
		{
			unlocked = true;
			PlayerPrefs.SetInt(CONST.KEY_UNLOCKED_TRACK, 4);
			_unlockManager.UnlockItem(UnlockKey.Unlock_Track5, _diffLevel);
		}
		
		if(unlocked)
        {
            PopUpManager.GetInstance().ShowInfoPopUp(PopUpBodyText.UnlockedTrack, gameObject, "OnPopUpDone", PopUpTitleId.PopUp_Title_Unlocked);
        }
        else
        {
            UnlockItems();
        }    
	}

	/// <summary>
	/// The back, continue and leaderboard handlers share one pattern: a locked sound while
	/// _buttonLocked is set, otherwise a select sound and a scene load.
	/// </summary>
	private void OnBackButtonTouch()
	{
		if(_buttonLocked)
		{
			PlaySoundById(UISound.LOCKED_SOUND);
			return;
		}
		
		PlaySoundById(UISound.SELECT_SOUND);
		
		StartCoroutine(LoadLevelByName(CONST.MAIN_MENU));
	}
	
	private void OnContinueButtonTouch()
	{
		if(_buttonLocked)
		{
			PlaySoundById(UISound.LOCKED_SOUND);
			return;
		}
		
		PlaySoundById(UISound.SELECT_SOUND);
		
		StartCoroutine(LoadLevelByName(CONST.TRACK_SELECTION));
	}
	
	private void OnLeaderBoardButtonTouch()
	{
		if(_buttonLocked)
		{
			PlaySoundById(UISound.LOCKED_SOUND);
			return;
		}
		
		PlaySoundById(UISound.SELECT_SOUND);
		
		StartCoroutine(LoadLevelByName(CONST.LEADER_BOARD));
	}
	
	private void OnPopUpDone(PopUpResponse pType)
	{
		print(pType.ToString());
	    UnlockItems();
	}
	
	private void OnPopUpDoneForGameEnd(PopUpResponse pType)
	{
		print(pType.ToString());
		UnlockItems();
	}
	
	/// <summary>
	/// "Yes" sets the stop-music flag, stops the menu audio and reloads the scene named under
	/// KEY_LOADED_TRACK. "No" offers a score submit only for a non-zero finish type.
	/// </summary>
	private void OnPopUpTryAgain(PopUpResponse pType)
	{
		print(pType.ToString());
        if (pType == PopUpResponse.PopUp_Yes)
        {
            PlayerPrefs.SetInt("_stop_music", 1);
            UIMusicController.GetInstance().StopAudio();

            string trackName = PlayerPrefs.GetString(CONST.KEY_LOADED_TRACK);

            StartCoroutine(LoadLevelByName(trackName));
        }
        else
        {
            int raceFinishType = PlayerPrefs.GetInt(CONST.KEY_RACE_FINISH_TYPE, 0);

            if (raceFinishType != 0)
            {
                PopUpManager.GetInstance().ShowYesNoPopUp(PopUpBodyText.SubmitScore, gameObject, "OnPopUpLeaderBoard", PopUpTitleId.PopUp_Title_LeaderBoard);
            }
        }
	}
	
	private void OnPopUpLeaderBoard(PopUpResponse pType)
	{
		print(pType.ToString());
        if (pType == PopUpResponse.PopUp_Yes)
        {
            openKeyBoard = true;
        }
        else
        {
            // Declining the submit goes to the congrats page only if the bonus car flag for this
            // difficulty was set. Otherwise the player stays on this screen.
            if (PlayerPrefs.GetInt(CONST.KEY_SHOW_CONGRATS + _diffLevel, 0) == 1)
            {
                StartCoroutine(LoadLevelByName(CONST.CONGRATS_PAGE));
            }
        }
	}
	
	private void OnEdit()
	{
		PlaySoundById(UISound.SELECT_SOUND);
		
		// Hides the name popup and reopens the keyboard on the next FixedUpdate, pre-filled with
		// the saved name.
		leaderBoardPopUp.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		openKeyBoard = true;
	}
	
	private void OnSubmit()
	{
		PlaySoundById(UISound.SELECT_SOUND);
		
		PlayerPrefs.SetInt(CONST.KEY_SUBMIT_SCORE, 1);
		StartCoroutine(LoadLevelByName(CONST.LEADER_BOARD));
	}
}
