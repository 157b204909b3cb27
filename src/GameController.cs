/*
 * Loads the selected track's textures, then runs a race from intro through countdown, play, end
 * and replay to the result level. Start runs LevelParser on the loaded level, adds a Timer and
 * begins the intro. GameIntro calls back StartSequence1, and each StartSequence and EndSequence
 * step schedules the next with Invoke, so those delays set the pacing. The On handlers take
 * RREvent values, switch gameCurrentState, forward the event to the player and write race results
 * to PlayerPrefs. Update ticks the timer only while the state is GameRunning.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour
{
	public HUDController hudController;
	
	/// <summary>
	/// Set by the first Awake, so GetInstance returns null before any controller has woken.
	/// </summary>
	private static GameController instance=null;
	public static GameController GetInstance()
	{
		return instance;
	}
	
	private string alphaTexName = "alpha_texture";
	private string buildingTexName = "barriersbuildings_texture";
	private string grassRoadTexName = "grassroad_texture";
	private string propTexName = "props_texture";
	private string lmapTexName = "lmap_track";
	
	public GameObject lapGo;
	public GameObject midLapGo;
	private GameState gameCurrentState;
	private string currentLevelName;
	private carController aPlayerRef;
	private Recorder recRef;
	private GameObject cinematicGO;
	private GameObject startGO;
	private int totalScore = 0;
	private ArrayList spawnPoints = new ArrayList();
	private ArrayList checkPoints = new ArrayList();
	private ArrayList introPoints = new ArrayList();
	private ArrayList replayPoints = new ArrayList();
	private ArrayList lapPoints = new ArrayList();
	private int lazyUpdate=0;
	private Timer timerRef;
	//object memory management
	private GameObject fadeIn;
	private GameObject fadeOut;
	private Renderer carRenderer;
	
	void OnApplicationQuit()
	{
	}
	
	void Awake()
	{
      		
		if (instance==null)
		{
			instance = this;
		} else {
			Destroy(gameObject);		
		}
		
		#region LOAD TRACK TEXTURE
		CONST.InitTextureProperty();
		
		iPhoneSettings.screenCanDarken = false;
		
		totalScore = 0;
	
		PlayerPrefs.SetInt("_hide_loading",1);	
		PlayerPrefs.SetInt("_hide_ad",1);	
		PlayerPrefs.SetInt("_in_game",1);
		
		GameObject goTemp = null;
		Renderer renderer = null;
		string textPath=null;
		
		// The stored track index is zero-based, and adding one gives the folder number, so a
		// stored 0 loads from Textures/Track01/.
		int index = PlayerPrefs.GetInt(CONST.KEY_TRACK_INDEX,0)+1;
	
		Texture lmapTex = null;
		
		// Each path is the track folder, then a per-texture prefix from TRACK_TEX_OFFSET, then the
		// texture name: entry 4 is the lightmap, 3 alpha, 0 buildings, 1 terrain and 2 props.
		textPath = "Textures/Track0" + index.ToString() + "/" +  CONST.TRACK_TEX_OFFSET[4] + lmapTexName;
		lmapTex = LoadTexture(textPath);
		print(textPath);
				
		goTemp = GameObject.Find("alpha_0001_mesh");
		textPath = "Textures/Track0" + index.ToString() + "/" +  CONST.TRACK_TEX_OFFSET[3] + alphaTexName;
		// Assigning through sharedMaterial changes the material for every renderer that uses it.
		// The alpha mesh is the one mesh that gets no lightmap.
		renderer = (Renderer)goTemp.GetComponentInChildren(typeof(Renderer));
		renderer.sharedMaterial.mainTexture = LoadTexture(textPath);
		
		goTemp = GameObject.Find("buildings_0001_mesh");
		// Tracks without a buildings mesh use the barriers mesh, and it takes the same building
		// texture and lightmap.
		if ( goTemp == null ) 
			goTemp = GameObject.Find("barriers_0001_mesh");
		
		textPath = "Textures/Track0" + index.ToString() + "/" +  CONST.TRACK_TEX_OFFSET[0] + buildingTexName;
		renderer = (Renderer)goTemp.GetComponentInChildren(typeof(Renderer));
		renderer.sharedMaterial.mainTexture = LoadTexture(textPath);
		renderer.sharedMaterial.SetTexture("_LightMap",lmapTex);
		
		goTemp = GameObject.Find("props_0001_mesh");
		textPath = "Textures/Track0" + index.ToString() + "/" +  CONST.TRACK_TEX_OFFSET[2] + propTexName;
		renderer = (Renderer)goTemp.GetComponentInChildren(typeof(Renderer));
		renderer.sharedMaterial.mainTexture = LoadTexture(textPath);
		renderer.sharedMaterial.SetTexture("_LightMap",lmapTex);
	
		goTemp = GameObject.Find("terrain_0001_mesh");
		textPath = "Textures/Track0" + index.ToString() + "/" +  CONST.TRACK_TEX_OFFSET[1] + grassRoadTexName;
		renderer = (Renderer)goTemp.GetComponentInChildren(typeof(Renderer));
		renderer.sharedMaterial.mainTexture = LoadTexture(textPath);
		renderer.sharedMaterial.SetTexture("_LightMap",lmapTex);
		#endregion
	}

	void Start ()
	{
		
		// The loading screen is removed one second later through Invoke.
		Invoke("HideLoadingScreen",1);		
		hudController = HUDController.GetInstance();	
		


		currentLevelName = Application.loadedLevelName;
   		LevelParser _levelParser = new LevelParser();
   		_levelParser.setupLevel(this, currentLevelName);
   		_levelParser.setupCheckpoints();
   		
   		// The Timer is added to the HUD's timer text object. This controller keeps the reference
   		// and drives it from Update and the game events.
   		timerRef = hudController.TimerText.gameObject.AddComponent(typeof(Timer)) as Timer;
   		
   		cinematicGO = Instantiate(Resources.Load ("Prefabs/UI/CinematicUI")) as GameObject;
   		
   		// SendMessage reaches StartGameIntro on this object, which adds GameIntro. The intro later
   		// calls StartSequence1.
   		SendMessage("StartGameIntro");
		
		// The seed is whole seconds since launch, truncated, so anything within the first second
		// seeds with 0.
		Random.seed = (int)Time.time;
		
		UIMusicController.GetInstance().PlayMusic(UIMusicController.TRACK);
		
		PlayerPrefs.SetInt("_hide_ad",1);
		
	}	
	
	/// <summary>
	/// Needs CreatePlayer to have run, because carRenderer is set only there, and Start, for
	/// hudController. The alpha mesh loses only its main texture, since Awake never gave it a
	/// lightmap.
	/// </summary>
	public void CleanUpLevel()
	{
		GameObject goTemp = null;
		Renderer renderer = null;
		
		goTemp = GameObject.Find("alpha_0001_mesh");
		renderer = (Renderer)goTemp.GetComponentInChildren(typeof(Renderer));
		renderer.sharedMaterial.mainTexture = null;
		
		goTemp = GameObject.Find("buildings_0001_mesh");
		if ( goTemp == null ) 
			goTemp = GameObject.Find("barriers_0001_mesh");
		renderer = (Renderer)goTemp.GetComponentInChildren(typeof(Renderer));
		renderer.sharedMaterial.mainTexture = null;
		renderer.sharedMaterial.SetTexture("_LightMap",null);
		
		goTemp = GameObject.Find("props_0001_mesh");
		renderer = (Renderer)goTemp.GetComponentInChildren(typeof(Renderer));
		renderer.sharedMaterial.mainTexture = null;
		renderer.sharedMaterial.SetTexture("_LightMap",null);
	
		goTemp = GameObject.Find("terrain_0001_mesh");
		renderer = (Renderer)goTemp.GetComponentInChildren(typeof(Renderer));
		renderer.sharedMaterial.mainTexture = null;
		renderer.sharedMaterial.SetTexture("_LightMap",null);
		
		carRenderer.sharedMaterial.mainTexture = null;
		
		hudController.DefaultSpriteUI.SetMainTexture(null);
	}
	#region GAME CONTROLLER FUNCTIONS

	private void HideLoadingScreen()
	{
		// Every loadingScreenManager in the scene is hidden and its whole GameObject destroyed.
		Object[] loadingS = FindObjectsOfType(typeof(loadingScreenManager));
		if ( loadingS != null && loadingS.Length > 0 )
		{
			foreach ( loadingScreenManager loading in loadingS )
			{
				loading.hideAll();
				Destroy(loading.gameObject);
			}
		}
		
	}

	public void StartGameIntro()
	{
		gameObject.AddComponent("GameIntro");
	}
	
	/// <summary>
	/// The wide-out and a fade-in run together, and three seconds later StartSequence2 brings in
	/// the player.
	/// </summary>
	public void StartSequence1()
	{
		cinematicGO.SendMessage("DoWideOut");
		fadeIn = Instantiate(Resources.Load ("Prefabs/UI/FadeIn")) as GameObject;
		
		Invoke("StartSequence2",3);
	}
	
	/// <summary>
	/// The car, the HUD and the countdown state appear together here. The earlier fadeIn is
	/// destroyed only after fadeOut exists.
	/// </summary>
	public void StartSequence2()
	{
		Destroy(cinematicGO);
		
		CreatePlayer();
		
		hudController.ShowHUD();
		gameCurrentState = GameState.GameCountDown;
		
		fadeOut = Instantiate(Resources.Load ("Prefabs/UI/FadeOut")) as GameObject;
		Destroy (fadeIn);
		
		// Five seconds pass before the countdown starts.
		Invoke("StartSequence3",5);
	}
	
	public void StartSequence3()
	{
		Destroy(fadeOut);		
		hudController.StartCountDown();
		GUILayer guiLayer = (GUILayer)Camera.main.GetComponent("GUILayer");
		guiLayer.enabled = false;
	}
	
	public void AddSpawnPoint(GameObject p)
	{
		spawnPoints.Add(p);
	}
	
	public void AddCheckPoint(GameObject p)
	{
		spawnPoints.Add(p);
	}

	public void AddIntroPoint(GameObject p)
	{
		introPoints.Add(p);
	}
	
	public void AddReplayPoint(GameObject p)
	{
		replayPoints.Add(p);
	}
	
	public void AddLapPoint(GameObject p)
	{
		lapPoints.Add(p);
	}
	#endregion
	
	#region Getters and Setters
	public GameObject PlayerStartGO
	{
		get{
			return startGO;
		}
		set{
			startGO = value;
		}
	}
	
	public ArrayList IntroPointList
	{
		get{
			return introPoints;
		}
	}
	
	public ArrayList ReplayPointList
	{
		get{
			return replayPoints;
		}
	}
		
	/// <summary>
	/// Written to KEY_RACE_SCORE at game end. Within this file its only change is the reset to 0 in
	/// Awake.
	/// </summary>
	public int TotalScore
	{
		get{return totalScore;}
		set{totalScore = value;}
	}
	
	public ArrayList LapPointList
	{
		get{
			return lapPoints;
		}
	}
	
	/// <summary>
	/// Read-only from outside. It moves through GameCountDown, GameRunning, GamePaused,
	/// GameFinished and GameReplay in the steps of this class.
	/// </summary>
	public GameState GameCurrentState
	{
		get{
			return gameCurrentState;
		}
	}
	#endregion
	
	public void ResetToNearestSpawnPoint()
	{
		
		//find nearest spawn point
		GameObject spawnGO,goToUse;
		// With no spawn points the loop never runs, and the player is moved to this controller's
		// own transform.
		goToUse = gameObject;
		Vector3 diff;
		float dist, minDist;
		Vector3 playerPos = aPlayerRef.transform.position; 
		
		// Squared distances order the points the same way as plain distances, without a square
		// root. For example, points 3 and 4 units away compare as 9 and 16, so the first is
		// picked. The strict less-than keeps the earlier point on a tie.
		minDist = Mathf.Infinity;
		
		for ( int i = 0 ; i < spawnPoints.Count; i++ )
		{
			spawnGO = spawnPoints[i] as GameObject;
			diff = spawnGO.transform.position - playerPos;
			dist = diff.sqrMagnitude;
			if ( dist < minDist )
			{
				goToUse = spawnGO;
				minDist=dist;
			}
		}
		
		aPlayerRef.transform.position = goToUse.transform.position;
		aPlayerRef.transform.rotation = goToUse.transform.rotation;
	}
	
	#region INITIAL GAME SETTINGS
	
	public void CreatePlayer()
	{
		//load player info from PlayerPref
		
		string name = PlayerPrefs.GetString(CONST.KEY_CAR_NAME,string.Empty);
		// Both values come from PlayerPrefs with empty defaults. The name picks the prefab under
		// Prefabs/InGame and its child named name plus _rig, and the colour value is used directly
		// as a texture resource path.
		string texturePath = PlayerPrefs.GetString(CONST.KEY_CAR_COLOR,string.Empty);
		
		string prefabPath = "Prefabs/InGame/" + name;
		
		GameObject playerGo =  Instantiate (Resources.Load (prefabPath)) as GameObject;
		
		// startGO must be assigned through PlayerStartGO before this runs.
		playerGo.transform.position = startGO.transform.position;
		playerGo.transform.rotation = startGO.transform.rotation;
		
		playerGo.tag = "player";
		
		print("Name: " + name + " Texture Path:" + texturePath);
		
		GameObject body =  GameUtil.FindChildByName(playerGo,name + "_rig");
		
		carRenderer = (Renderer)body.GetComponentInChildren(typeof(Renderer));
		carRenderer.sharedMaterial.mainTexture = LoadTexture(texturePath);
		
		// aPlayerRef is not set here; it is filled only through SetPlayer.
		playerGo.AddComponent ("carController");
		
		// The local recRef is stored in the field through SetRecorderRef, and OnGameEnd and
		// EndSequence1 later message that field.
		Recorder recRef = (Recorder)playerGo.AddComponent ("Recorder");
		
		SetRecorderRef(recRef);
	}
	
	
	/// <summary>
	/// Resources.Load returns null when no texture exists at the path, so callers then assign a
	/// null texture.
	/// </summary>
	private Texture LoadTexture(string fileName)
	{
		print ("IN GAME: Loading Texture from -> " + fileName);
		Texture tex = (Texture)Resources.Load(fileName, typeof(Texture));
		return tex;
	}
	
	
	public void SetRecorderRef(Recorder rec)
	{
		recRef = rec;
	}

	
	/// <summary>
	/// Each call adds a CameraFollow to the object named Main Camera and points it at the player.
	/// EndSequence1 later disables it.
	/// </summary>
	public void SetPlayer(carController playerRef, Transform aPlayerTransform)
	{
		this.aPlayerRef = playerRef;
		GameObject defaultCameraGO = GameObject.Find("Main Camera");
		
		CameraFollow cameraFollowRef = (CameraFollow)defaultCameraGO.AddComponent("CameraFollow");
		cameraFollowRef.setPlayerRef(aPlayerRef);
	}
	
	
	public carController GetPlayer()
	{
		return aPlayerRef;
	}
	#endregion
	
	#region GAME PLAY CONTROLLER
	
	/// <summary>
	/// The timer is restarted only for DRIFT_TYPE1, and other drift types keep the time already on
	/// it. The start time goes to PlayerPrefs beside the end time written in OnGameEnd.
	/// </summary>
	void OnGameStart(RREvent evt)
	{
		gameCurrentState = GameState.GameRunning;
		string driftType = PlayerPrefs.GetString(CONST.KEY_DRIFT_TYPE,CONST.DEFAULT_DRIFT_TYPE);
		
		if ( driftType == CONST.DRIFT_TYPE1 )
		{
			timerRef.resetTime();
		}
		
		PlayerPrefs.SetFloat(CONST.KEY_RACE_START_TIME,Time.time);
		
		aPlayerRef.SendMessage("OnGameStart",evt);
	
	}
	
	/// <summary>
	/// Besides the timer stop, Update also skips doUpdate while the state is GamePaused.
	/// </summary>
	void OnGamePause(RREvent evt)
	{
		timerRef.stopTime();
		gameCurrentState = GameState.GamePaused;
		aPlayerRef.SendMessage("OnGamePause",evt);
	}
	
	void OnGameResume(RREvent evt)
	{
		timerRef.startTime();
		gameCurrentState = GameState.GameRunning;
		aPlayerRef.SendMessage("OnGameResume",evt);
		hudController.SendMessage("OnGameResume",evt);
	}
	
	/// <summary>
	/// Holds the end event so that EndSequence0, run eight seconds later by Invoke, can forward it,
	/// since Invoke passes no arguments.
	/// </summary>
	RREvent lastEvt;
	
	void OnGameEnd(RREvent evt)
	{
		
		PlayerPrefs.SetInt("_in_game",0);
		PlayerPrefs.SetInt("_show_ad",0);
		
		lastEvt = evt;
		aPlayerRef.SendMessage("Cleanup");
		// The timer is stopped before its remaining time is read below. The results written next
		// are a baseline that the event-type branches then overwrite, so their order matters.
		timerRef.stopTime();
		timerRef.cleanupTimer();
		
		//set some data here to prefs
		PlayerPrefs.SetFloat(CONST.KEY_RACE_SCORE,totalScore);
		PlayerPrefs.SetFloat(CONST.KEY_RACE_TIME_LEFT,timerRef.getTime());
		PlayerPrefs.SetFloat(CONST.KEY_RACE_BEST_COMBO,aPlayerRef.bestCombo);
		PlayerPrefs.SetInt(CONST.KEY_RACE_TOP_SPEED,aPlayerRef.topSpeed);
		PlayerPrefs.SetFloat(CONST.KEY_RACE_END_TIME,Time.time);
		
		gameCurrentState = GameState.GameFinished;
		
		//if the game is finished by ran out of time let's change all the available score to 0
		if ( evt.Type == GameEvent.GAME_TIME_UP )
		{
			PlayerPrefs.SetFloat(CONST.KEY_RACE_SCORE,0);
			PlayerPrefs.SetFloat(CONST.KEY_RACE_TIME_LEFT,0);
			PlayerPrefs.SetInt(CONST.KEY_RACE_FINISH_TYPE,0);
			
			hudController.ShowTimeUpMessage();
			
		}
		
		if ( evt.Type == GameEvent.GAME_FINISHED )
		{
			// A finished race is the one case that stores finish type 1.
			PlayerPrefs.SetInt(CONST.KEY_RACE_FINISH_TYPE,1);
			hudController.ShowGameFinished();
		}
		
		// A race left from the pause keeps its best combo, with no score and no time bonus.
		if ( evt.Type == GameEvent.GAME_LOST )
		{
			// SaveComboData rewrites the baseline with score 0, the current timer time and finish
			// type 0. The next line then forces time left to 0.
			SaveComboData();
			PlayerPrefs.SetFloat(CONST.KEY_RACE_TIME_LEFT,0);
		}
		
		recRef.SendMessage("stopRecording");
		
		// Eight seconds pass before the replay sequence begins.
		Invoke("EndSequence0",8);
	}
	
	public void SaveComboData(){
		print("Best Combos: " + aPlayerRef.bestCombo);
			
		PlayerPrefs.SetFloat(CONST.KEY_RACE_SCORE,0);
		PlayerPrefs.SetFloat(CONST.KEY_RACE_TIME_LEFT,timerRef.getTime());
		PlayerPrefs.SetFloat(CONST.KEY_RACE_BEST_COMBO,aPlayerRef.bestCombo);
		PlayerPrefs.SetInt(CONST.KEY_RACE_TOP_SPEED,aPlayerRef.topSpeed);
		PlayerPrefs.SetFloat(CONST.KEY_RACE_END_TIME,Time.time);
		PlayerPrefs.SetInt(CONST.KEY_RACE_FINISH_TYPE,0);
		
	}
	
	
	private void EndSequence0()
	{
		
		PlayerPrefs.SetInt("_show_ad",0);
		
		// Entering GameReplay also stops Update from ticking the timer.
		gameCurrentState = GameState.GameReplay;
		
		aPlayerRef.SendMessage("OnGameEnd",lastEvt);
		hudController.SendMessage("OnGameEnd",lastEvt);
		
		fadeIn = Instantiate(Resources.Load ("Prefabs/UI/FadeIn")) as GameObject;
		
		Invoke("EndSequence1",3);
		
		
		
	}
	
	private void EndSequence1()
	{
		
		PlayerPrefs.SetInt("_show_ad",0);
		
		fadeOut = Instantiate(Resources.Load ("Prefabs/UI/FadeOut")) as GameObject;
		
		// The replay camera controller takes over. CameraFollow on Main Camera is disabled, and
		// each replay point gets a SmoothLookAt before recorded playback starts.
		gameObject.AddComponent("ReplayCameraController");
		GameObject defaultCameraGO = GameObject.Find("Main Camera");
		CameraFollow cameraFollowRef = (CameraFollow)defaultCameraGO.GetComponent("CameraFollow");
		cameraFollowRef.enabled = false;
		
		GameObject goTemp=null;
		
		for (int i = 0; i < replayPoints.Count;i++)
		{
			goTemp = replayPoints[i] as GameObject;
			goTemp.AddComponent("SmoothLookAt");
		}		
		
		recRef.SendMessage("startPlayback");
		
		// A touch during the replay sends EndSequence3 to this object, which leads to the result
		// level. No other code in this class calls it.
		TouchToSkip touch = (TouchToSkip)gameObject.AddComponent("TouchToSkip");		
		touch.targetListener = gameObject;
		touch.targetMessage = "EndSequence3";
		
		hudController.HideAll();
		
		hudController.ReplayUI.active=true;
		
		Destroy(fadeIn);
		
		// EndSequence2 only removes the fade-out, three seconds later.
		Invoke ("EndSequence2",3);
	}
	
	private void EndSequence2()
	{
		Destroy(fadeOut);
	}
	
	private void EndSequence3()
	{
		PlayerPrefs.SetInt("_stop_music",1);
		
		UIMusicController.GetInstance().StopAudio();
	
		// Three seconds of fade-in pass before EndSequence4 cleans up and loads CONST.RACE_RESULT.
		fadeIn = Instantiate(Resources.Load ("Prefabs/UI/FadeIn")) as GameObject;
		Invoke("EndSequence4",3);
		
		System.GC.Collect();
	}
	
	private void EndSequence4()
	{
		CleanUpLevel(); // just make sure the game is clean
		Application.LoadLevel(CONST.RACE_RESULT); 
	}
	
	#endregion
	
	#region GAME UPDATE

	void Update ()
	{
		
		// Countdown, pause, finish and replay states leave the timer untouched.
		if ( gameCurrentState == GameState.GameRunning ) 
		{
			timerRef.doUpdate();
		}
	}
	#endregion
	
}
