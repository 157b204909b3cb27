/*
 * Runs the track selection screen. It shows a background texture for the current track and drift
 * mode, cycles through five tracks with arrow buttons or horizontal swipes, and overlays a lock
 * popup on tracks locked at the saved difficulty. Awake reads the mode and difficulty from
 * PlayerPrefs and adjusts the layout for iPad. Start builds the texture name list and picks the
 * starting track. GoToNext and GoToPrev share one refresh order: load the texture, SyncUnlockLock,
 * CONST.InitProperty, UpdateUI. OnRaceStart saves the choice to PlayerPrefs and loads the track
 * scene through the base LoadLevelByName coroutine, or shows an info popup if the track is locked.
 */
using System.Collections;
using UnityEngine;

public class TrackSelectionController : UIController {
	/// <summary>
	/// Must equal the number of names added to _trackList in Start, because GoToNext and GoToPrev
	/// wrap the index modulo this value into 0..4.
	/// </summary>
	private const int TOTAL_TRACK = 5;
	/// <summary>
	/// Awake appends "ipad/" on iPad, which must happen before the first LoadTexture call in Start.
	/// </summary>
	private string ASSETS_PATH = "Images/track_selection/";
	
	public SpriteText goldenCupText;
	public SpriteText silverCupText;
	public SpriteText bronzeCupText;
	public Transform textRoot;
	public UITextureButton leftArrow;
	public UITextureButton rightArrow;
	
	private int _currentIndex;
	private string _currentMode;
	private GUITexture _bg;
	private GameObject _driftModeTextRoot;
	private bool _isLocked;
	private UnlockManager _unlockManager;
	private int	_diffLevel;
	private ArrayList _trackList = new ArrayList();
	
	private GUILayer guiLayer;
	private bool startedTouch = false;
	private Vector2 touchStartPoint;
	private Vector2 touchEndPoint;
	/// <summary>
	/// A swipe counts only if it starts strictly between touchMinY and touchMaxY in screen pixels.
	/// On iPad, Start scales both by Screen.width / BASE_WIDTH and adds UI_Y_OFFSET: with a factor
	/// of 2 and an offset of 85, 30 becomes 145 and 200 becomes 485.
	/// </summary>
	private int touchMinY = 30;
	private int touchMaxY = 200;
	/// <summary>
	/// Joined with the 1-based track number to name the unlock entry; for example, index 2 gives
	/// "Unlock_Track3".
	/// </summary>
	private string strPrefix = "Unlock_Track";
	/// <summary>
	/// Lock popup positions, picked by mode in SyncUnlockLock and OnPopUpClose; Start replaces both
	/// on iPad.
	/// </summary>
	private Vector3 _driftLockPos = new Vector3(-3.7f, 0.7f, 0);
	private Vector3 _practiceLockPos = new Vector3(0, 0.7f, 0);
	public override void Awake() {
		base.Awake();
		GameUtil.AdjustGUIText(FindObjectsOfType(typeof(GUIText)));
        GameUtil.AdjustGUITexture(FindObjectsOfType(typeof(GUITexture)));
		
		if(CONST.IS_IPAD) {
		
			// On iPad each cup label moves up by a different amount, from 0.05 for gold to 0.075
			// for bronze.
			goldenCupText.transform.position = new Vector3(goldenCupText.transform.position.x, goldenCupText.transform.position.y + 0.05f, goldenCupText.transform.position.z);
			silverCupText.transform.position = new Vector3(silverCupText.transform.position.x, silverCupText.transform.position.y + 0.065f, silverCupText.transform.position.z);
			bronzeCupText.transform.position = new Vector3(bronzeCupText.transform.position.x, bronzeCupText.transform.position.y + 0.075f, bronzeCupText.transform.position.z);
		}
		
		_currentMode = PlayerPrefs.GetString(CONST.KEY_DRIFT_TYPE, CONST.DEFAULT_DRIFT_TYPE);
		_bg = GameObject.Find("bg").guiTexture;
		_driftModeTextRoot = GameObject.Find("driftmode_text");
		
		// Update uses this layer to skip touches that land on GUI elements in layer 17.
		guiLayer = Camera.main.GetComponent("GUILayer") as GUILayer;
		
		// Only drift type 1 shows the cup point thresholds; any other mode deactivates the whole
		// drift mode text tree.
		if(_currentMode == CONST.DRIFT_TYPE1) {
			goldenCupText.text = CONST.GOLDEN_CUP_PTS + " pts";
			silverCupText.text = CONST.SILVER_CUP_PTS + " pts";
			bronzeCupText.text = CONST.BRONZE_CUP_PTS + " pts";
			
		}else{
			_driftModeTextRoot.SetActiveRecursively(false);
			
		}
		
		_unlockManager = UnlockManager.GetInstance();
		_diffLevel = PlayerPrefs.GetInt(CONST.KEY_DIFFICULTY_LEVEL, (int)DifficultyLevel.Beginner);
		
		if(CONST.IS_IPAD) {
			ASSETS_PATH += "ipad/";
			_bg.pixelInset = new Rect(0, 0, 1024, 768);
		}
		
		textRoot.localScale = new Vector3(CONST.DELTA_RATIO, 1, 1);
	}
	
	public override void Start() {
		base.Start();
		// Hides the loading screen after one second through the base class's HideLoadingScreen.
		Invoke("HideLoadingScreen", 1);
		
		// List order maps index 0..4 to beginner..master, matching track_1..track_5 in
		// OnRaceStart. A texture name is this prefix plus the mode string.
		_trackList.Add("trackselect_beginner_");
		_trackList.Add("trackselect_amateur_");
		_trackList.Add("trackselect_pro_");
		_trackList.Add("trackselect_expert_");
		_trackList.Add("trackselect_master_");
	
		
		string texName = null;
		// Drift type 2 restores the last selected track. Other modes first take a pending
		// unlocked-track index once and then clear it to 0. Because 0 also means nothing is
		// pending, a value of 0 falls back to the last selected track.
		if(_currentMode == CONST.DRIFT_TYPE2) {
			texName = _trackList[0] + _currentMode;
			_bg.texture = LoadTexture(texName);
			_currentIndex = PlayerPrefs.GetInt(CONST.KEY_LAST_SELECTED_TRACK, 0);
		}else{
			_currentIndex = PlayerPrefs.GetInt(CONST.KEY_UNLOCKED_TRACK, 0);
			if(_currentIndex == 0) {
				_currentIndex = PlayerPrefs.GetInt(CONST.KEY_LAST_SELECTED_TRACK, 0);
			}
			
			PlayerPrefs.SetInt(CONST.KEY_UNLOCKED_TRACK, 0);
		}
		
		if(CONST.IS_IPAD) {
			float widthFactor = (float)Screen.width / CONST.BASE_WIDTH;
			touchMinY = (int)(touchMinY * widthFactor) + CONST.UI_Y_OFFSET;
			touchMaxY = (int)(touchMaxY * widthFactor) + CONST.UI_Y_OFFSET;
			
			_driftLockPos = new Vector3(0.24f, 0.42f, 0);
			_practiceLockPos = new Vector3(0.4f, 0.42f, 0);
			
			
		}

		// The lock state must be computed before OnRaceStart or OnBack read _isLocked.
		SyncUnlockLock();
		
		texName = _trackList[_currentIndex] + _currentMode;
		_bg.texture = LoadTexture(texName);
		CONST.InitProperty(_diffLevel, _currentIndex);
		UpdateUI();
		
		
	}
	
	public override void Update() {

      // Detects a horizontal swipe from touch Began and Ended phases and turns it into GoToPrev or
      // GoToNext.
      for (int i = 0; i < Input.touches.Length; i++) {
         Touch touch = Input.touches[i];
         GUIElement hit = guiLayer.HitTest(touch.position);
		 // A touch on a layer 17 GUI element returns from Update, so no later touch is handled in
		 // this frame.
		 if(hit && hit.gameObject.layer == 17) {
		 	return;
		 }
		
		if (touch.phase == TouchPhase.Began){
			startedTouch = true;
			touchStartPoint = touch.position;
		}

		if (touch.phase == TouchPhase.Canceled) {
				startedTouch = false;
		}

		if (touch.phase == TouchPhase.Ended){
			// Y is zeroed so the distance measures horizontal travel only. For example, start
			// (100,50) and end (150,300) give 50, which is over 30; the swipe runs left to right,
			// so it calls GoToPrev.
			if( (touchStartPoint.y < touchMaxY) && (touchStartPoint.y > touchMinY) ){
				touchEndPoint = touch.position;
				if(startedTouch) {
					touchStartPoint.y = 0;
					touchEndPoint.y = 0;
					float fDis = Vector2.Distance(touchStartPoint, touchEndPoint);
					if(fDis > 30.0f) {
						if(touchStartPoint.x < touchEndPoint.x) {
							SendMessage("GoToPrev");
						} else if (touchStartPoint.x > touchEndPoint.x) {
							SendMessage("GoToNext");
						}
						// Stops the loop so at most one track change happens per frame.
						break;
					}
				}
				startedTouch = false;
			}
			
		}
      }
      
      
	}
	
	private void GoToNext() {
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		// Wraps forward: index 4 becomes (4+1)%5 = 0.
		_currentIndex = (_currentIndex + 1) % TOTAL_TRACK;
		
		string texName = _trackList[_currentIndex] + _currentMode;
		_bg.texture = LoadTexture(texName);
		SyncUnlockLock();
		
		CONST.InitProperty(_diffLevel, _currentIndex);
		
		UpdateUI();
	}
	
	private void GoToPrev() {
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		// Adding TOTAL_TRACK keeps the left side non-negative, because C# % keeps a negative sign:
		// index 0 gives (0-1+5)%5 = 4 instead of -1.
		_currentIndex = (_currentIndex - 1 + TOTAL_TRACK) % TOTAL_TRACK;
		string texName = _trackList[_currentIndex] + _currentMode;
		_bg.texture = LoadTexture(texName);
		SyncUnlockLock();
		
		CONST.InitProperty(_diffLevel, _currentIndex);
		UpdateUI();
	}
	
	private void SyncUnlockLock() {
		// Builds the unlock name from the 1-based index, checks it at the current difficulty, then
		// shows the popup at the mode's position or hides it.
		_isLocked = _unlockManager.IsLocked(_unlockManager.NameToKey(strPrefix + (_currentIndex + 1)), _diffLevel);
		if(_isLocked) {
			if(_currentMode == CONST.DRIFT_TYPE1) {
				PopUpManager.GetInstance().ShowLockedPopUp(_driftLockPos, true);
			}else{
				PopUpManager.GetInstance().ShowLockedPopUp(_practiceLockPos, true);
			}
		}else{
			PopUpManager.GetInstance().HideLockedPopUp();
		}
	}
	
	//For Drift Mode Only
	private void UpdateUI() {
		if(_currentMode == CONST.DRIFT_TYPE1) {
			goldenCupText.text = CONST.GOLDEN_CUP_PTS + " pts";
			silverCupText.text = CONST.SILVER_CUP_PTS + " pts";
			bronzeCupText.text = CONST.BRONZE_CUP_PTS + " pts";
		}
	}
	
	/// <summary>
	/// Loads from Resources under ASSETS_PATH; the result is null if no texture exists at that
	/// path.
	/// </summary>
	private Texture LoadTexture(string fileName) {
		print(fileName);
		string texPath = ASSETS_PATH + fileName;
		Texture tex = Resources.Load(texPath, typeof(Texture)) as Texture;
		return tex;
	}
	
	private void ResetButtons() {
		leftArrow.ResetButton();
		rightArrow.ResetButton();
	}
	
	/// <summary>
	/// Saves the index only for an unlocked track, so coming back to this screen opens on a
	/// playable track.
	/// </summary>
	public void OnBack() {
		if(!_isLocked) {
			PlayerPrefs.SetInt(CONST.KEY_LAST_SELECTED_TRACK, _currentIndex);
		}
		PlaySoundById(UISound.SELECT_SOUND);
		StartCoroutine(LoadLevelByName(CONST.CAR_SELECTION));
	}
	
	public void OnRaceStart() {
		string msg = null;
		if(_isLocked) {
			// Passes OnPopUpClose as the callback so the lock overlay is shown again after the
			// info popup closes.
			msg = GetLockedMsg(_currentIndex);
			PlaySoundById(UISound.LOCKED_SOUND);
			PopUpManager.GetInstance().ShowInfoPopUp(msg, this.gameObject, "OnPopUpClose", PopUpTitleId.PopUp_Title_Locked);
		}else{
			PlaySoundById(UISound.SELECT_SOUND);
			string trackName = null;
			string prefabName = null;
			
			// Indices 0 to 3 map to track_1 to track_4; any other index falls into track_5.
			if(_currentIndex == 0) {
				prefabName = "track_1";
				trackName = CONST.TRACK1;
			}else if(_currentIndex == 1) {
				prefabName = "track_2";
				trackName = CONST.TRACK2;
			}else if(_currentIndex == 2) {
				prefabName = "track_3";
				trackName = CONST.TRACK3;
			}else if(_currentIndex == 3) {
				prefabName = "track_4";
				trackName = CONST.TRACK4;
			}else {
				prefabName = "track_5";
				trackName = CONST.TRACK5;
			}
			
			print("Start Race...");
			UIMusicController.GetInstance().StopAudio();
			
			int levelCam = PlayerPrefs.GetInt(CONST.KEY_CAMERA_LEVEL, (int)DifficultyLevel.Beginner);
			CONST.InitCameraProperty(levelCam);
			
			int diffLevel = PlayerPrefs.GetInt(CONST.KEY_DIFFICULTY_LEVEL, (int)DifficultyLevel.Beginner);
			CONST.InitProperty(diffLevel, _currentIndex);
			
			PlayerPrefs.SetInt(CONST.KEY_LAST_SELECTED_TRACK, _currentIndex);
			PlayerPrefs.SetInt(CONST.KEY_TRACK_INDEX, _currentIndex);
			// prefabName is both stored and used as the scene name passed to LoadLevelByName.
			PlayerPrefs.SetString(CONST.KEY_LOADED_TRACK, prefabName);
			PlayerPrefs.SetString(CONST.KEY_TRACK_NAME, trackName);
			
			StartCoroutine(LoadLevelByName(prefabName));
		}
	}
	
	/// <summary>
	/// Only indices 1 to 4 have a message; index 0 and any other value return null.
	/// </summary>
	private string GetLockedMsg(int index) {
		if(index == 1) {
			return PopUpBodyText.LockedTrack02;
		}else if(index == 2) {
			return PopUpBodyText.LockedTrack03;
		}else if(index == 3) {
			return PopUpBodyText.LockedTrack04;
		}else if(index == 4) {
			return PopUpBodyText.LockedTrack05;
		}else{
			return null;
		}
	}
	
	public void OnChangeTrackLeft() {
		// SendMessage reaches the private GoToPrev handler on this object's components.
		SendMessage("GoToPrev");
	}
	
	public void OnChangeTrackRight() {
		SendMessage("GoToNext");
	}
	
	public void OnBestScore() {
		PlaySoundById(UISound.SELECT_SOUND);
		PlayerPrefs.SetInt(CONST.KEY_TRACK_INDEX, _currentIndex);
		PlayerPrefs.SetInt(CONST.KEY_LAST_SELECTED_TRACK, _currentIndex);
		StartCoroutine(LoadLevelByName(CONST.LEADER_BOARD));

	}
	
	/// <summary>
	/// Runs when the info popup closes and re-shows the lock overlay at the mode's position if the
	/// track is still locked.
	/// </summary>
	private void OnPopUpClose(PopUpResponse pType) {
		print(pType.ToString() + " Lock State: " + _isLocked);
		if(_isLocked) {
			if(_currentMode == CONST.DRIFT_TYPE1) {
				PopUpManager.GetInstance().ShowLockedPopUp(_driftLockPos, true);
			}else{
				PopUpManager.GetInstance().ShowLockedPopUp(_practiceLockPos, true);
			}
		}
	}
}
