/*
 * Drives the options screen: it reads stored settings from PlayerPrefs, sets each toggle and
 * slider to match, and writes every change straight back to PlayerPrefs as the player makes it.
 * Start finds the controls by scene object name and must run before SyncUI. SyncUI copies the
 * stored values into the old* fields and then calls SyncTab to show one of the two tab panels.
 * Because edits are saved at once, Continue simply leaves, while Cancel asks through PopUpManager
 * and, on yes, writes the copied values back. Buttons and sliders reach the On* handlers by name
 * through SendMessage, and each Set* helper both stores a value and sets the matching buttons.
 */
using UnityEngine;

public class OptionMenuController : UIController
{
	/// <summary>
	/// Chooses which panel SyncTab shows; GameSettings is 0, so a field left at its default opens
	/// the game panel.
	/// </summary>
	public enum OptionControllerTab
	{
		GameSettings = 0,
		AudioSettings
	};
	
	/// <summary>
	/// Set in the inspector for the first panel, then overwritten by the two tab handlers so
	/// SyncTab follows the player's choice.
	/// </summary>
	public OptionControllerTab defaultTab;
	
	//Game Settings
	private GameObject musicLib = null;
	private GameObject musicSlider = null;
	private GameObject sfxSlider = null;
	private GameObject steeringSlider = null;
	private GameObject camLow = null;
	private GameObject camNormal = null;
	private GameObject camHigh = null;
	private GameObject diffEasy = null;
	private GameObject diffNormal = null;
	private GameObject diffHard = null;
	private GameObject backgroundGo = null;
	private GameObject audioSettings = null, gameSettings = null;
	private GameObject padelState = null, throttleState = null;
	private GameObject audioState = null, gameState = null;
	private GameObject netOnline = null, netLocal = null, netEvent = null;
	private GameObject crowdEnable = null, crowdDisEnable = null;
	private GameObject stabilizerGameObject = null;
	
	/// <summary>
	/// Values copied by SyncUI at start and after an erase; OnCancelPopup writes them back, so they
	/// must hold what was stored before any edit made on this screen.
	/// </summary>
	private int oldLibUse = 0, oldDiffValue = 0, oldCamValue = 0, oldLeaderBoardValue = 0, 
				oldCrowdSoundValue = 0,	oldStabilizerValue = 0, oldGasType = 0, oldCrowdValue = 0;
	private float oldMusicValue = 0, oldSFXValue = 0, oldSteeringValue = 0;
	
	public void Awake()
	{
		GameUtil.AdjustGUITexture(GameObject.FindObjectsOfType(typeof(GUITexture)));
	}
	
	public override void Start()
	{
		base.Start();
		// Invoke finds HideLoadingScreen by name after one second, so a rename of that method must
		// be matched in this string.
		Invoke("HideLoadingScreen", 1);
		
		//Find
		musicLib = GameObject.Find("btn_your_library_OFF");
		// GameObject.Find returns only active objects and gives null when no name matches; each
		// lookup here must succeed, or the later SendMessage calls on these fields fail.
		musicSlider = GameObject.Find("slider_knob_music");
		sfxSlider = GameObject.Find("slider_knob_sfx");
		crowdEnable = GameObject.Find("enabled_OFF");
		crowdDisEnable = GameObject.Find("disabled_OFF");
		padelState = GameObject.Find("padel_OFF");
		throttleState = GameObject.Find("throttle_OFF");
		steeringSlider = GameObject.Find("slider_knob_steering");
		camLow = GameObject.Find("camera_low_OFF");
		camNormal = GameObject.Find("camera_normal_OFF");
		camHigh = GameObject.Find("camera_high_OFF");
		diffEasy = GameObject.Find("diff_easy_OFF");
		diffNormal = GameObject.Find("diff_normal_OFF");
		diffHard = GameObject.Find("diff_hard_OFF");
		netOnline = GameObject.Find("online_OFF");
		netLocal = GameObject.Find("local_OFF");
		netEvent = GameObject.Find("events_OFF");
		stabilizerGameObject = GameObject.Find("options_settings_stabilizer_OFF");
		
		// The panel roots are found here, before SyncTab deactivates one of them; after that
		// GameObject.Find, which skips inactive objects, could not return it.
		backgroundGo = GameObject.Find("backGround");
		audioSettings = GameObject.Find("audio_settings");
		gameSettings = GameObject.Find("game_settings");
		audioState = GameObject.Find("nav_audio_OFF");
		gameState = GameObject.Find("nav_settings_OFF");
		
		// With no network reachable the leaderboard type is forced to 1 (the Local button in
		// SetLeaderBoardType) before SyncUI runs, so both the copied value and the shown buttons
		// use the local choice.
		print("Internet Connection: " + iPhoneSettings.internetReachability);
		//No Internet, Switch to Local
		if(iPhoneSettings.internetReachability == iPhoneNetworkReachability.NotReachable)
			PlayerPrefs.SetInt(CONST.KEY_LEADER_BOARD_TYPE, 1);
		
		SyncUI();
	}
	
	/// <summary>
	/// Overrides the base Update without calling it, so neither class does per-frame work here.
	/// </summary>
	public override void Update()
	{

	}
	
	/// <summary>
	/// Reads each setting with its default into the old* fields, pushes some of them to the
	/// controls, and ends with SyncTab, which reads the same keys again for the visible panel.
	/// Defaults: library 0, music and SFX volume 8, crowd sound and stabilizer 1, difficulty and
	/// camera 1, leaderboard 0, steering 5, gas source 1.
	/// </summary>
	private void SyncUI()
	{					
		// Music Use Library 
		oldLibUse = PlayerPrefs.GetInt(CONST.KEY_MUSIC_LIBRARY_USE,  0);		
		// Stored 0 shows the library toggle off; any other value shows it on.
		ButtonToggleState state = (oldLibUse == 0) ? ButtonToggleState.ToggleInactive 
												   : ButtonToggleState.ToggleActive;
		
		musicLib.SendMessage("SetState", state);
		
		// Music Volume
		oldMusicValue 	= PlayerPrefs.GetFloat(CONST.KEY_MUSIC_VOLUME_LEVEL, 8);
		oldSFXValue 	= PlayerPrefs.GetFloat(CONST.KEY_SFX_VOLUME_LEVEL, 	 8);
		
		musicSlider.SendMessage("AdjustSliderPosition", oldMusicValue);
		sfxSlider.SendMessage("AdjustSliderPosition", 	oldSFXValue);
		
		//Use library is on, disable music slider
		ButtonToggleState tempState =  (oldLibUse == 0) ? ButtonToggleState.ToggleActive 
														: ButtonToggleState.ToggleInactive;
		
		musicSlider.SendMessage("SetState", tempState);
		
		//Crowd Sound Value
		oldCrowdSoundValue	= PlayerPrefs.GetInt(CONST.KEY_CROWD_SOUND_STATE, 1);
		oldStabilizerValue  = PlayerPrefs.GetInt(CONST.KEY_CAMERA_STABILIZER_STATE, 1);
		
		//Diffeculty level
		oldDiffValue = PlayerPrefs.GetInt(CONST.KEY_DIFFICULTY_LEVEL,	 1);			
		// SetDifficulty also writes the value back, so when no key existed yet the default 1
		// becomes stored.
		SetDifficulty(oldDiffValue);
		
		//Camera Level
		oldCamValue	= PlayerPrefs.GetInt(CONST.KEY_CAMERA_LEVEL,	 1);		
		SetCameraLevel(oldCamValue);
		
		//LeaderBoard Type
		oldLeaderBoardValue = PlayerPrefs.GetInt(CONST.KEY_LEADER_BOARD_TYPE, 0)	;
		// After the offline override in Start this reads 1, and SetLeaderBoardType stores it
		// again.
		SetLeaderBoardType(oldLeaderBoardValue);
		
		//Steeing Sensitivity
		oldSteeringValue = 	PlayerPrefs.GetFloat(CONST.KEY_STEERING_SENSITIVITY,	 5);
		
		//Gas Type
		oldGasType = 		PlayerPrefs.GetInt(CONST.KEY_GAS_SOURCE, 1);
		
		//Crowd Sound
		oldCrowdValue = PlayerPrefs.GetInt(CONST.KEY_CROWD_SOUND_STATE, 1);
				
		SyncTab();
	}
	
	/*
	 * Syncs the current tab. If no tabs has been selected, 
	 * its syncs with the default tab (GameSettings);
	 * */
	private void SyncTab()
	{
		ButtonToggleState state;
		
		// Only the visible panel's controls are refreshed, and from PlayerPrefs rather than the
		// old* fields, so switching tabs shows edits already made on this screen.
		if(defaultTab == OptionControllerTab.GameSettings)
		{
			gameSettings.SetActiveRecursively(true);
			audioSettings.SetActiveRecursively(false);
			
			// LoadTexture yields null when no resource exists at the path, and the background then
			// has no texture.
			backgroundGo.guiTexture.texture = LoadTexture("Images/option_menu/game_option/game_background");
			
			//Diffeculty level
			int diffValue = PlayerPrefs.GetInt(CONST.KEY_DIFFICULTY_LEVEL,	 1);			
			SetDifficulty(diffValue);
			
			//Camera Level
			int camValue = PlayerPrefs.GetInt(CONST.KEY_CAMERA_LEVEL,	 1);		
			SetCameraLevel(camValue);
			
			//LeaderBoard Type
			int leaderBoardType = PlayerPrefs.GetInt(CONST.KEY_LEADER_BOARD_TYPE, 0)	;
			SetLeaderBoardType(leaderBoardType);
			
			//Steeing Sensitivity
			float steeringValue = 	PlayerPrefs.GetFloat(CONST.KEY_STEERING_SENSITIVITY,	 5);
			// Steering position is set only here, so the slider shows the stored value once the
			// game panel is synced.
			steeringSlider.SendMessage("AdjustSliderPosition", steeringValue);
			
			//Gas Type
			int gasType = PlayerPrefs.GetInt(CONST.KEY_GAS_SOURCE, 1);
			SetGasType(gasType);
			
			int stabilizer = PlayerPrefs.GetInt(CONST.KEY_CAMERA_STABILIZER_STATE, 1);
			SetStabilizer(stabilizer);
		}
		else
		{	
			gameSettings.SetActiveRecursively(false);
			audioSettings.SetActiveRecursively(true);
			
			backgroundGo.guiTexture.texture = LoadTexture("Images/option_menu/audio_option/audio_background");
			
			// Music Use Library 
			int libUse = PlayerPrefs.GetInt(CONST.KEY_MUSIC_LIBRARY_USE,  0);
			state = (libUse == 0) ? ButtonToggleState.ToggleInactive : 
									ButtonToggleState.ToggleActive;
			
			musicLib.SendMessage("SetState", state);
			
			// Music Volume
			float volMusic 	= PlayerPrefs.GetFloat(CONST.KEY_MUSIC_VOLUME_LEVEL, 8);
			float volSFX 	= PlayerPrefs.GetFloat(CONST.KEY_SFX_VOLUME_LEVEL,	 8);
			
			musicSlider.SendMessage("AdjustSliderPosition", volMusic);
			sfxSlider.SendMessage("AdjustSliderPosition", 	volSFX);
			
			//Use library is on, disable music slider
			ButtonToggleState tempState =  (libUse == 0) ? ButtonToggleState.ToggleActive 
														 : ButtonToggleState.ToggleInactive;
			
			musicSlider.SendMessage("SetState", tempState);
			
			//Crowd Sound
			int crowdValue = PlayerPrefs.GetInt(CONST.KEY_CROWD_SOUND_STATE, 1);
			SetCrowdSound(crowdValue);
		}
	}
	
	#region Game Settings Methods
	#region Popup Methods
	/// <summary>
	/// Restores every snapshot value and then leaves for the main menu. Values are only written
	/// back when the answer is yes.
	/// </summary>
	private void OnCancelPopup(PopUpResponse pType)
	{
		// On No nothing is written and the screen stays open, with the edits already saved kept in
		// place.
		if(pType == PopUpResponse.PopUp_Yes)
		{
			PlayerPrefs.SetInt(CONST.KEY_MUSIC_LIBRARY_USE, oldLibUse);
			PlayerPrefs.SetInt(CONST.KEY_DIFFICULTY_LEVEL,  oldDiffValue);
			PlayerPrefs.SetInt(CONST.KEY_CAMERA_LEVEL,		oldCamValue);
			PlayerPrefs.SetInt(CONST.KEY_LEADER_BOARD_TYPE, oldLeaderBoardValue);
			PlayerPrefs.SetInt(CONST.KEY_CROWD_SOUND_STATE, oldCrowdSoundValue);
			PlayerPrefs.SetInt(CONST.KEY_CAMERA_STABILIZER_STATE, oldStabilizerValue);
			PlayerPrefs.SetInt(CONST.KEY_GAS_SOURCE,  oldGasType);
			// The crowd key is written twice; the second write, from oldCrowdValue, is the one
			// kept, and SyncUI read both fields from that same key.
			PlayerPrefs.SetInt(CONST.KEY_CROWD_SOUND_STATE, oldCrowdValue);
		
			PlayerPrefs.SetFloat(CONST.KEY_MUSIC_VOLUME_LEVEL,		oldMusicValue);
			PlayerPrefs.SetFloat(CONST.KEY_SFX_VOLUME_LEVEL,		oldSFXValue);
			PlayerPrefs.SetFloat(CONST.KEY_STEERING_SENSITIVITY,	oldSteeringValue);
			// The restore runs before the level load starts, so the stored prefs already hold the
			// copied values when the scene changes.
			StartCoroutine(LoadLevelByName(CONST.MAIN_MENU));	
		}
	}
	
	/// <summary>
	/// SendMessage runs SyncForFreshCareer immediately, so the following SyncUI reads whatever it
	/// stored and takes new copies; a later Cancel then restores the post-erase values rather than
	/// those from when the screen opened.
	/// </summary>
	private void OnErasePopup(PopUpResponse pType)
	{
		if(pType == PopUpResponse.PopUp_Yes)
		{
			//Set the defaults
			UnlockManager.GetInstance().SendMessage("SyncForFreshCareer");
			SyncUI();
		}
	}
	#endregion
	
	/// <summary>
	/// Does not leave directly; the Yes/No popup later calls OnCancelPopup on this object by name
	/// with the answer.
	/// </summary>
	private void OnCancel()
	{
		PlaySoundById(UISound.SELECT_SOUND);
		PopUpManager.GetInstance().ShowYesNoPopUp(PopUpBodyText.CancelOpt, gameObject, "OnCancelPopup", PopUpTitleId.PopUp_Title_Return);
	}
	
	/// <summary>
	/// As with Cancel, the erase itself waits for a yes sent to OnErasePopup.
	/// </summary>
	private void OnEraseCareer()
	{
		PlaySoundById(UISound.LOCKED_SOUND);
		PopUpManager.GetInstance().ShowYesNoPopUp(PopUpBodyText.EraseOpt, gameObject, "OnErasePopup", PopUpTitleId.PopUp_Title_Erase);
	}
	
	/// <summary>
	/// Leaves without touching PlayerPrefs, because every change was stored when it was made.
	/// </summary>
	private void OnContinue()
	{
		PlaySoundById(UISound.SELECT_SOUND);
		StartCoroutine(LoadLevelByName(CONST.MAIN_MENU));	
	}
	
	private void OnHowToPlay()
	{
		PlaySoundById(UISound.SELECT_SOUND);
		StartCoroutine(LoadLevelByName(CONST.TUTORIAL));	
	}
	
	/// <summary>
	/// Turning the library on stores the state as an int, sets _pick_music to 1, sets
	/// _using_picker_music to -1 as "no answer yet" and starts polling with SetMusicLibState.
	/// Turning it off sets _stop_musicplayer, stores 0 and re-enables the music slider.
	/// </summary>
	private void OnMusicLibToggle(ButtonToggleState state)
	{
		PlaySoundById(UISound.LOCKED_SOUND);
		
		//IPOD LIBRARY
		if(state == ButtonToggleState.ToggleActive)
		{
			PlayerPrefs.SetInt(CONST.KEY_MUSIC_LIBRARY_USE, (int)state);
			
			PlayerPrefs.SetInt("_pick_music", 1);
			PlayerPrefs.SetInt("_using_picker_music", -1);
		
			Invoke("SetMusicLibState", 0.5f);
		}
		else //IN_GAME
		{
			PlayerPrefs.SetInt("_stop_musicplayer", 1);
			PlayerPrefs.SetInt(CONST.KEY_MUSIC_LIBRARY_USE, 0);
			musicSlider.SendMessage("SetState", ButtonToggleState.ToggleActive);
		}
	}
	
	/// <summary>
	/// Re-invokes itself every half second while _using_picker_music stays below 0, with no limit
	/// on attempts. A value of 1 keeps library mode and disables the music slider; any other value
	/// of 0 or more switches the library toggle off and stores library use as 0. Example: reads of
	/// -1, -1, then 0 give two re-invokes and then the reset.
	/// </summary>
	private void SetMusicLibState()
	{
		int value = PlayerPrefs.GetInt("_using_picker_music", -1);
		if(value >= 0)
		{
			print("_using_picker_music.." + value);
			if(value == 1)
			{
				ButtonToggleState state = ButtonToggleState.ToggleInactive;
				musicSlider.SendMessage("SetState", state);
			}
			else
			{
				ButtonToggleState state = ButtonToggleState.ToggleInactive;
				musicLib.SendMessage("SetState", state);
				PlayerPrefs.SetInt(CONST.KEY_MUSIC_LIBRARY_USE, 0);
			}
		}
		else
		{
			Invoke("SetMusicLibState", 0.5f);
		}
	}
	
	/// <summary>
	/// The toggle state is ignored; each difficulty button always selects its own level: 0 easy, 1
	/// normal, 2 hard.
	/// </summary>
	private void OnDiffEasyToggle(ButtonToggleState state)
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		SetDifficulty(0);
	}
	
	private void OnDiffNormalToggle(ButtonToggleState state)
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		SetDifficulty(1);
	}
	
	private void OnDiffHardToggle(ButtonToggleState state)
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		SetDifficulty(2);
	}
	
	/// <summary>
	/// Camera buttons likewise ignore the state and select 0 low, 1 normal, 2 high.
	/// </summary>
	private void OnCameraLowToggle(ButtonToggleState state)
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		SetCameraLevel(0);
	}
	
	private void OnCameraNormalToggle(ButtonToggleState state)
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		SetCameraLevel(1);	
	}
	
	private void OnCameraHighToggle(ButtonToggleState state)
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		SetCameraLevel(2);
	}
	
	/// <summary>
	/// Stored as given, with no clamping; SyncUI and SyncTab later hand the same number back to
	/// AdjustSliderPosition.
	/// </summary>
	private void OnSfxSlider(float value)
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		PlayerPrefs.SetFloat(CONST.KEY_SFX_VOLUME_LEVEL, value);
	}
	
	private void OnMusicSlider(float value)
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		PlayerPrefs.SetFloat(CONST.KEY_MUSIC_VOLUME_LEVEL, value);
		UIMusicController.GetInstance().SetVolume();
	}
	
	/// <summary>
	/// defaultTab is updated before SyncTab because SyncTab branches on it; both nav buttons are
	/// set here so one shows active and the other inactive.
	/// </summary>
	private void OnGameSettingsToggle(ButtonToggleState state)
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		defaultTab = OptionControllerTab.GameSettings;
		gameState.SendMessage("SetState", ButtonToggleState.ToggleActive);
		audioState.SendMessage("SetState", ButtonToggleState.ToggleInactive);
		SyncTab();
	}
	
	private void OnAudioSettingsToggle(ButtonToggleState state)
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		defaultTab = OptionControllerTab.AudioSettings;
		gameState.SendMessage("SetState", ButtonToggleState.ToggleInactive);
		audioState.SendMessage("SetState", ButtonToggleState.ToggleActive);
		SyncTab();
	}
	
	/// <summary>
	/// Gas source 0 is the padel button and 1 the throttle bar, matching SetGasType.
	/// </summary>
	private void OnPadleToggle(ButtonToggleState state)
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		SetGasType(0);
	}
	
	private void OnThrottleBarToggle(ButtonToggleState state)
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		SetGasType(1);
	}
	
	/// <summary>
	/// Leaderboard types: 0 online, 1 local, 2 events.
	/// </summary>
	private void OnOnlineToggle(ButtonToggleState state)
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		SetLeaderBoardType(0);
	}
	
	private void OnLocalToggle(ButtonToggleState state)
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		SetLeaderBoardType(1);
	}
	
	/// <summary>
	/// Besides choosing 2, shows an info popup whose Done answer comes back to OnPopUpDone, which
	/// only logs it; the selection is kept either way.
	/// </summary>
	private void OnEvetnToggle(ButtonToggleState state)
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		SetLeaderBoardType(2);
		PopUpManager.GetInstance().ShowInfoPopUp(PopUpBodyText.EventWarning, gameObject, "OnPopUpDone", PopUpTitleId.PopUp_Title_Warning);
	}
	
	private void OnPopUpDone(PopUpResponse pType)
	{
		print(pType.ToString());
	}
	
	/// <summary>
	/// Written straight to PlayerPrefs; oldSteeringValue is left as it was so Cancel can restore
	/// it.
	/// </summary>
	private void OnSensetivitySlider(float value)
	{
		print(value);
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		PlayerPrefs.SetFloat(CONST.KEY_STEERING_SENSITIVITY, value);
	}
	
	/// <summary>
	/// Crowd sound 1 is enabled and 0 disabled, matching SetCrowdSound.
	/// </summary>
	private void OnCrowdEnabledToggle(ButtonToggleState state)
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		SetCrowdSound(1);
	}
	
	private void OnCrowdDisabledToggle(ButtonToggleState state)
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		SetCrowdSound(0);
	}
	
	/// <summary>
	/// Unlike the other toggles this one reads the state: active stores 1, anything else stores 0.
	/// </summary>
	private void OnStabilizerToggle(ButtonToggleState state)
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		
		if(state == ButtonToggleState.ToggleActive)
		{
			SetStabilizer(1);
		}
		else
		{
			SetStabilizer(0);
		}
	}
	
	/// <summary>
	/// Stores the index first, then makes its button active and the other two inactive; an index
	/// outside 0 to 2 is still stored but leaves all three buttons as they were.
	/// </summary>
	private void SetDifficulty(int index)
	{
		print("New Value: " + index);
		PlayerPrefs.SetInt(CONST.KEY_DIFFICULTY_LEVEL, index);
		if(index == 0)
		{
			diffEasy.SendMessage("SetState", ButtonToggleState.ToggleActive);
			diffHard.SendMessage("SetState", ButtonToggleState.ToggleInactive);
			diffNormal.SendMessage("SetState", ButtonToggleState.ToggleInactive);
		}
		else if(index == 1)
		{
			diffNormal.SendMessage("SetState", ButtonToggleState.ToggleActive);
			diffHard.SendMessage("SetState", ButtonToggleState.ToggleInactive);
			diffEasy.SendMessage("SetState", ButtonToggleState.ToggleInactive);
		}
		else if(index == 2)
		{
			diffHard.SendMessage("SetState", ButtonToggleState.ToggleActive);
			diffEasy.SendMessage("SetState", ButtonToggleState.ToggleInactive);
			diffNormal.SendMessage("SetState", ButtonToggleState.ToggleInactive);
		}
	}
	
	/// <summary>
	/// Also passes the index to CONST.InitCameraProperty before storing it; as with difficulty, any
	/// index other than 0, 1 or 2 changes no button.
	/// </summary>
	private void SetCameraLevel(int index)
	{
		CONST.InitCameraProperty(index);
		PlayerPrefs.SetInt(CONST.KEY_CAMERA_LEVEL, index);
		if(index == 0)
		{
			camLow.SendMessage("SetState", ButtonToggleState.ToggleActive);
			camNormal.SendMessage("SetState", ButtonToggleState.ToggleInactive);
			camHigh.SendMessage("SetState", ButtonToggleState.ToggleInactive);
		}
		else if(index == 1)
		{
			camNormal.SendMessage("SetState", ButtonToggleState.ToggleActive);
			camLow.SendMessage("SetState", ButtonToggleState.ToggleInactive);
			camHigh.SendMessage("SetState", ButtonToggleState.ToggleInactive);
		}
		else if(index == 2)
		{
			camHigh.SendMessage("SetState", ButtonToggleState.ToggleActive);
			camLow.SendMessage("SetState", ButtonToggleState.ToggleInactive);
			camNormal.SendMessage("SetState", ButtonToggleState.ToggleInactive);
		}
	}
	
	private void SetLeaderBoardType(int index)
	{
		PlayerPrefs.SetInt(CONST.KEY_LEADER_BOARD_TYPE, index);
		if(index == 0)
		{
			netOnline.SendMessage("SetState", ButtonToggleState.ToggleActive);
			netLocal.SendMessage("SetState", ButtonToggleState.ToggleInactive);
			netEvent.SendMessage("SetState", ButtonToggleState.ToggleInactive);
		}
		else if(index == 1)
		{
			netOnline.SendMessage("SetState", ButtonToggleState.ToggleInactive);
			netLocal.SendMessage("SetState", ButtonToggleState.ToggleActive);
			netEvent.SendMessage("SetState", ButtonToggleState.ToggleInactive);
		}
		else if(index == 2)
		{
			netOnline.SendMessage("SetState", ButtonToggleState.ToggleInactive);
			netLocal.SendMessage("SetState", ButtonToggleState.ToggleInactive);
			netEvent.SendMessage("SetState", ButtonToggleState.ToggleActive);
		}
	}
	
	/// <summary>
	/// Values other than 0 and 1 are stored but change neither button.
	/// </summary>
	private void SetGasType(int index)
	{
		PlayerPrefs.SetInt(CONST.KEY_GAS_SOURCE, index);
		
		if(index == 0)
		{
			padelState.SendMessage("SetState", ButtonToggleState.ToggleActive);
			throttleState.SendMessage("SetState", ButtonToggleState.ToggleInactive);
		}
		else if(index == 1)
		{
			padelState.SendMessage("SetState", ButtonToggleState.ToggleInactive);
			throttleState.SendMessage("SetState", ButtonToggleState.ToggleActive);
		}
	}
	
	/// <summary>
	/// Same two-button pattern as SetGasType; other values are stored without a button change.
	/// </summary>
	private void SetCrowdSound(int index)
	{
		PlayerPrefs.SetInt(CONST.KEY_CROWD_SOUND_STATE, index);
		if(index == 0)
		{
			crowdEnable.SendMessage("SetState", ButtonToggleState.ToggleInactive);
			crowdDisEnable.SendMessage("SetState", ButtonToggleState.ToggleActive);
		}
		else if(index == 1)
		{
			crowdEnable.SendMessage("SetState", ButtonToggleState.ToggleActive);
			crowdDisEnable.SendMessage("SetState", ButtonToggleState.ToggleInactive);
		}
	}
	
	/// <summary>
	/// A single button: 1 shows it active, 0 inactive, and other values are stored without changing
	/// it.
	/// </summary>
	private void SetStabilizer(int index)
	{
		PlayerPrefs.SetInt(CONST.KEY_CAMERA_STABILIZER_STATE, index);
		if(index == 0)
		{
			stabilizerGameObject.SendMessage("SetState", ButtonToggleState.ToggleInactive);
		}
		else if(index == 1)
		{
			stabilizerGameObject.SendMessage("SetState", ButtonToggleState.ToggleActive);
		}
	}
	
	#endregion
	
	/// <summary>
	/// Takes a path under a Resources folder without extension; a missing asset gives null, and the
	/// cast passes that null through.
	/// </summary>
	private Texture LoadTexture(string fileName)
	{
		Texture temObj = (Texture)Resources.Load(fileName, typeof(Texture));
		return temObj;
	}
}
