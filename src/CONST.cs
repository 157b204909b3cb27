/*
 * Holds the game's tunable settings, scene names and saved-preference key names as public static
 * fields that any code can read or overwrite, plus initializers that fill groups of them.
 * InitScreenResolutionsVariables derives scale factors from the current Screen size against a
 * 480x320 base, and InitTextureProperty fills the texture folder prefixes. InitCarProperty,
 * InitCameraProperty and InitProperty overwrite car handling, camera placement and race rules from
 * integer indices. GetTrackIndex turns a track name into the index InitProperty expects, so a
 * caller can chain the two. Each initializer assigns only for the indices it lists, so an unlisted
 * index keeps whatever values were last set, starting from the field initializers.
 */
using UnityEngine;


/*
 * This is Global class to store and set all constant and variable Values.
*/

public class CONST {
 
	public static NetworkState NET_STATE = NetworkState.Available;			//NetworkState Defaults.
	public static string APP_VERSION = "1.2";								//Application Version. Used to decide whether to show tutorial or not.
	public static string DEFAULT_VERSION = "1.0";
	public static int APP_RUN_COUNT = 0;									//Application is runed Count.

	
	/// <summary>
	/// These seven fields read as zero until InitScreenResolutionsVariables runs, and they keep the
	/// size captured at that call until it runs again, so a later resize is not reflected on its
	/// own.
	/// </summary>
	public static int SCREEN_RESOLUTION_WIDTH;								//Set in InitScreenResolutionsVariables Function.
	public static int SCREEN_RESOLUTION_HEIGHT;								//Set in InitScreenResolutionsVariables Function.
	public static float WIDTH_FACTOR;										//Set in InitScreenResolutionsVariables Function.
	public static float HEIGHT_FACTOR;										//Set in InitScreenResolutionsVariables Function.
	public static float SCREEN_RESOLUTION_RATIO;							//Set in InitScreenResolutionsVariables Function.
	public static int MODIFIED_WIDTH_WITH_RATIO;							//Set in InitScreenResolutionsVariables Function.
	public static float SCREEN_WIDTH_DIFFERENCE_RATIO;						//Set in InitScreenResolutionsVariables Function.
    
	/// <summary>
	/// InitTextureProperty branches on this value, so it has to be set before that call; the
	/// FastDevice default selects the third branch.
	/// </summary>
	public static DeviceClass DEVICE_CLASS = DeviceClass.FastDevice;				//Defaults.

	/// <summary>
	/// 480 by 320 is the reference layout that WIDTH_FACTOR, HEIGHT_FACTOR,
	/// SCREEN_WIDTH_DIFFERENCE_RATIO and DELTA_RATIO all divide by, so changing either value
	/// rescales every one of them.
	/// </summary>
	public static int BASE_WIDTH = 480;
	public static int BASE_HEIGHT = 320;
	public static int UI_Y_OFFSET = 0;
	
	public static float TEXT_Y_OFFSET = 0.05f;

		

	public static bool IS_IPAD = false;

//	BEGINNER: 30 - 60 kph; 0.3-5s, 15-45;
//	AMATEUR: 32.5 - 60 kph; 0.4-5s, 17.5-45;
//	PRO: 35 - 60 kph; 0.5-5s, 20-45;
	
	
	// 3 Types of Cups for Score Points.
	public static float GOLDEN_CUP_PTS = 100000;
	/// <summary>
	/// InitProperty overwrites all three cup thresholds for every listed track and mode; in each
	/// case Golden is above Silver and Silver above Bronze, e.g. track 0 mode 0 gives 25000, 17500
	/// and 10000.
	/// </summary>
	public static float SILVER_CUP_PTS = 75000;
	public static float BRONZE_CUP_PTS = 50000;


	// Race Time ie Over All game TIme. 
	public static float RACE_TIME = 3f;
	
	// Number of lap to play in game.
	public static int LAP_COUNT = 1;


	
	// How Much Speed is to be considered in DriftZone.
	public static float SPEED_MIN = 35;
	/// <summary>
	/// InitProperty always sets SPEED_MAX to 60 and SPEED_MIN to 30, 32.5 or 35 for mode 0, 1 or 2,
	/// matching the speed column of the table above; 35 here holds only before that call.
	/// </summary>
	public static float SPEED_MAX = 60;
	
	
	// Amount Time Player must enter in driftZone to get Drift points.
	public static float ZONE_TIME_MIN = 1;
	/// <summary>
	/// Before InitProperty the window is 1 to 10; every listed case narrows it to 0.3, 0.4 or 0.5
	/// by mode, up to 5.
	/// </summary>
	public static float ZONE_TIME_MAX = 10;


	// Car Angle to be maintained while playing in DriftZone.
	public static float ANGLE_MIN = 30;
	/// <summary>
	/// The 30 to 90 range applies only until InitProperty, which sets ANGLE_MAX to 45 and ANGLE_MIN
	/// to 15, 17.5 or 20 by mode.
	/// </summary>
	public static float ANGLE_MAX = 90;
	

	/// <summary>
	/// Starting camera placement; InitCameraProperty replaces these four values for modes 0 to 2
	/// and leaves them untouched for any other mode.
	/// </summary>
	public static float CAMERA_HEIGHT = -5.0f;
	public static float CAMERA_DIST = 13;
	public static float CAMERA_SMOOTH = 0.09f;
	public static float CAMERA_X_FACTOR = -13f;
	

	// Current Car Name.
	public static string CAR_NAME = string.Empty;
	
	public static string CAR_TEXTURE = string.Empty;

	// Variables for Car Movement.
	public static float TURN_SPEED = 0.18f;
	/// <summary>
	/// InitCarProperty overwrites the handling values from TURN_SPEED through ENGINE_SOUND for car
	/// indices 0 to 10, so initializers such as TURN_SPEED 0.18 and WHEEL_GRIP 0.6 hold only if it
	/// is never called with a listed index.
	/// </summary>
	public static float WHEEL_GRIP = 0.6f;
	public static float DRIVE_RATIO = 5;

	/// <summary>
	/// This is the handling figure InitCarProperty varies most, from 160 for car 0 up to 215 for
	/// cars 5 and 10.
	/// </summary>
	public static int MAX_TORQUE = 110;

	/// <summary>
	/// Every car in InitCarProperty uses 2500 and 5500, a 3000 rpm gap between the shift points,
	/// where these defaults leave 2000.
	/// </summary>
	public static int SHIFT_DOWN_RPM = 2500;
	public static int SHIFT_UP_RPM = 4500;

	public static float TORQUE_MULTI_1 = 2.0f;
	public static float TORQUE_MULTI_2 = 1;
	public static float TORQUE_ADD_1 = 2;
	
	/// <summary>
	/// None of the initializers in this class assign the three steering fields, so they keep these
	/// values unless other code changes them.
	/// </summary>
	public static float STEERING_FACTOR = 1;
	public static float STEERING_MIN = 2;
	public static float STEERING_MAX = 10;


	// Engine Sound Name for WhellColliderController class.
	public static string ENGINE_SOUND = "carengine";


	public static int CHEAT_VALUE = 0;
	public static int FRESH_INSTALL = 0;

	// Delay between Combo multipliers.
	public static float COMBO_DELAY = 2.0f;

	// Delay in updating the drift points.
	public static float AUTO_UPDATE_INTERVAL = 1.0f;

	// Delay in displaying the combos on RACEScreen.
	public static float DISPLAY_DELAY = 6f;

	/// <summary>
	/// Unlike DISPLAY_DELAY, which InitProperty sets to 3 in every listed case, this stays at 6
	/// because no initializer here assigns it.
	/// </summary>
	public static float POINTLOST_DELAY = 6f;

	// What camera will display when finish point is passed.
	public static int REPLAY_CAM_FOV = 15;

	// To go slow When car hit the roadblocks.
	public static bool LOSE_POINT_RB_HIT = false;

	// For Combo sound.
	public static int COMBO_SOUND_THES = 1000;

	//Texture
	public static string GARAGE_CAR_TEX_OFFSET = "car_textures_512";
	/// <summary>
	/// Until InitTextureProperty runs, both car texture prefixes lack a trailing slash; afterwards
	/// they end in "/", so concatenating a file name gives different paths before and after that
	/// call.
	/// </summary>
	public static string IN_GAME_CAR_TEX_OFFSET = "car_textures_512"; 
	/// <summary>
	/// Both arrays start with five null entries and InitTextureProperty fills indices 0 to 4, so
	/// reading them before that call yields null.
	/// </summary>
	public static string[] GARAGE_TEX_OFFSET = new string[5];
	public static string[] TRACK_TEX_OFFSET = new string[5];


	// The constant for the music track.
	public static int MUSIC_TRACK_01 = 1;
	public static int MUSIC_TRACK_03 = 3;
	public static float MUSIC_VOLUME = 0.8f;

	// Camera Default behavior.
	public static float MAX_SUSPENSION_SIDE = 15;
	public static float STIFFNESS_SIDE = 0.002f;

    public static float CAR_MAX_POSSIBLE_SPEED = 100.0f;

	public static float MAX_CAMERA_TILT = 90.0f;
	public static float CAMERA_TILT_SMOOTH = 0.3f;
	public static float CAMERA_STEER_SMOOTH = 0.3f;

	/// <summary>
	/// Stays 1 until InitScreenResolutionsVariables sets it to the current aspect ratio divided by
	/// the 1.5 base aspect ratio.
	/// </summary>
	public static float DELTA_RATIO = 1.0f;


	
	// Constants for Scene Reference.
	public static string LEARN_MORE = "learn_more";
	public static string DUMMY_SCENE = "dummy_loader";
	public static string MAIN_MENU = "mainMenu";
	public static string CAR_SELECTION = "car_selection";
	public static string TRACK_SELECTION = "track_selection";
	public static string RACE_RESULT = "race_results";
	public static string LEADER_BOARD = "leader_board";
	public static string CONGRATS_PAGE = "congrats_page";
	public static string OPTIONS = "options";
	public static string TUTORIAL = "tutorial_page";
	public static string BONUS = "bonus_screen";
	public static string BONUS_PARTNER = "bonus_partner";
	
	/// <summary>
	/// GetTrackIndex compares against these eight strings exactly, so renaming one changes which
	/// index a stored track name maps to.
	/// </summary>
	public static string TRACK1 = "beginner_circuit";
	public static string TRACK2 = "amateur_circuit";
	public static string TRACK3 = "pro_circuit";
	public static string TRACK4 = "expert_circuit";
	public static string TRACK5 = "master_circuit";
	public static string TRACK6 = "endurance_circuit";
	public static string TRACK7 = "american_circuit";
	public static string TRACK8 = "japan_circuit";

	
	public static string DRIFT_TYPE1 = "driftmode";
	public static string DRIFT_TYPE2 = "practicemode";
	
	
	/// <summary>
	/// DEFAULT_TRACK holds the same text as TRACK1, so GetTrackIndex maps it to 0;
	/// DEFAULT_DRIFT_TYPE likewise equals DRIFT_TYPE1.
	/// </summary>
	public static string DEFAULT_TRACK = "beginner_circuit";
	public static string DEFAULT_CAR = string.Empty;
	public static string DEFAULT_CAR_COLOR = string.Empty;
	public static string DEFAULT_DRIFT_TYPE = "driftmode";
	
	// Constant Strings used to store values of player preferences reference Keys
	
	public static string KEY_APP_INSTALL = "AppInstallCount";
	
	/// <summary>
	/// These are stored-preference key names, as InitCameraProperty shows with KEY_REPLAY_CAM_FOV;
	/// PlayerPrefs looks values up by exact string, so editing a key leaves values saved under the
	/// old text unread.
	/// </summary>
	public static string KEY_PLAYER_NAME = "PlayerName";
	public static string KEY_CAREER_TOTAL = "CareerTotal";
	public static string KEY_DRIFT_TYPE = "DriftType";
	public static string KEY_TRACK_NAME = "TrackName";
	public static string KEY_LOADED_TRACK = "LoadedTrack"; //this means current track  being played right now.
	public static string KEY_TRACK_INDEX = "LoadedTrackIndex"; //index of the current track being played right now.


	public static string KEY_CURRENT_SCENE = "CurrentScene";
	public static string KEY_PREV_SCENE = "PrevScene";
	public static string KEY_UNLOCKED_TRACK = "UnlockedTrack";
	public static string KEY_LAST_SELECTED_CAR = "LastSelectedCar";
	public static string KEY_LAST_SELECTED_TRACK = "LastSelectedTrack";

	public static string KEY_LAST_SELECTED_COLOR = "LastSelectedColor";

	public static string KEY_CAR_NAME = "CarName";
	public static string KEY_CAR_COLOR = "CarColor";
	public static string KEY_RACE_SCORE = "RaceScore";
	public static string KEY_RACE_TIME_LEFT = "RaceTimeLeft";
	public static string KEY_RACE_BEST_COMBO = "RaceBestCombo";
	public static string KEY_RACE_TOP_SPEED = "RaceTopSpeed";
	public static string KEY_RACE_START_TIME = "RaceStartTime";
	public static string KEY_RACE_END_TIME = "RaceEndTime";
	public static string KEY_CAMERA_LEVEL = "Camera_Level";
	public static string KEY_DIFFICULTY_LEVEL = "Diff_Level";
	public static string KEY_MUSIC_LIBRARY_USE = "Music_Library_use";
	public static string KEY_MUSIC_VOLUME_LEVEL = "Music_Volume_Level";
	public static string KEY_SFX_VOLUME_LEVEL = "SFX_Volume_Level";
	public static string KEY_LEADER_BOARD_TYPE = "Leader_Board_Type";
	public static string KEY_STEERING_SENSITIVITY = "Steering_Sensitivity";
	public static string KEY_GAS_SOURCE = "Gas_Source";
	public static string KEY_CROWD_SOUND_STATE =  "Crowd_Sound_State";
	public static string KEY_CAMERA_STABILIZER_STATE = "Camera_Stabilizer_State";
	
	
	public static string KEY_SUBMIT_SCORE = "Submit_score";
	
	public static string KEY_USE_CHEAT = "CheatToUnlock";
	
	/// <summary>
	/// InitCameraProperty writes REPLAY_CAM_FOV under this key on every call.
	/// </summary>
	public static string KEY_REPLAY_CAM_FOV = "ReplayCamFov";
	
	public static string KEY_SHOW_TUTORIAL = "ShowTutorial";
	public static string KEY_SHOW_CONGRATS = "ShowCongtas";
	
	public static string KEY_RACE_FINISH_TYPE = "RaceFinishType";
	
	public static string KEY_BUNDEL_ID = "Current_Bundel";
	public static string KEY_APP_VERSION = "App_Version";
	/// <summary>
	/// Unlike the other keys, the stored name here is identical to the field name.
	/// </summary>
	public static string KEY_APP_RUN_COUNT = "KEY_APP_RUN_COUNT";



	// Initialize the ScreenResolutons variables.
	public static void InitScreenResolutionsVariables() {
		// Screen is read at call time, so the results describe the resolution at that moment.
		SCREEN_RESOLUTION_WIDTH = Screen.width;
		SCREEN_RESOLUTION_HEIGHT = Screen.height;
		// For a 1024x768 screen, WIDTH_FACTOR = 1024 / 480 ≈ 2.133 and HEIGHT_FACTOR = 768 / 320 =
		// 2.4; the float cast keeps the fraction that integer division would drop.
		WIDTH_FACTOR = (float)SCREEN_RESOLUTION_WIDTH / BASE_WIDTH;
		HEIGHT_FACTOR = (float)SCREEN_RESOLUTION_HEIGHT / BASE_HEIGHT ;
		SCREEN_RESOLUTION_RATIO = (float)SCREEN_RESOLUTION_WIDTH / SCREEN_RESOLUTION_HEIGHT;
		// Width a screen of this aspect would have at the 320 base height, truncated to int: 320 ×
		// 1.3333 ≈ 426.67 becomes 426, so SCREEN_WIDTH_DIFFERENCE_RATIO = 426 / 480 = 0.8875.
		MODIFIED_WIDTH_WITH_RATIO = (int)( BASE_HEIGHT * SCREEN_RESOLUTION_RATIO );
		SCREEN_WIDTH_DIFFERENCE_RATIO = (float)MODIFIED_WIDTH_WITH_RATIO / BASE_WIDTH;

		// Same quotient as SCREEN_WIDTH_DIFFERENCE_RATIO but without the int truncation: 1.3333 /
		// 1.5 ≈ 0.8889 for 1024x768, so the two values can differ slightly.
		float baseRatio = (float)BASE_WIDTH / BASE_HEIGHT;
		float currentScreenRatio = (float)Screen.width / Screen.height;
		DELTA_RATIO = currentScreenRatio / baseRatio ;  
	}

	// Initialize the Textures Properties.
	public static void InitTextureProperty() {
		// Every branch, including the final else, assigns the same strings, so the outcome is the
		// same for every DeviceClass value.
		if(DeviceClass.SlowDevice == DEVICE_CLASS) {
			GARAGE_TEX_OFFSET[0] = "Large/";
			GARAGE_TEX_OFFSET[1] = "Large/";
			GARAGE_TEX_OFFSET[2] = "Large/";
			GARAGE_TEX_OFFSET[3] = "Large/";
			GARAGE_TEX_OFFSET[4] = "Large/";
			TRACK_TEX_OFFSET[0] = "Large/";
			TRACK_TEX_OFFSET[1] = "Large/";
			TRACK_TEX_OFFSET[2] = "Large/";
			TRACK_TEX_OFFSET[3] = "Large/";
			TRACK_TEX_OFFSET[4] = "Large/";
			GARAGE_CAR_TEX_OFFSET = "car_textures_512/";
			IN_GAME_CAR_TEX_OFFSET =  "car_textures_512/";	
		} else if(DeviceClass.MediumDevice == DEVICE_CLASS) {
			GARAGE_TEX_OFFSET[0] = "Large/";
			GARAGE_TEX_OFFSET[1] = "Large/";
			GARAGE_TEX_OFFSET[2] = "Large/";
			GARAGE_TEX_OFFSET[3] = "Large/";
			GARAGE_TEX_OFFSET[4] = "Large/";
			TRACK_TEX_OFFSET[0] = "Large/";
			TRACK_TEX_OFFSET[1] = "Large/";
			TRACK_TEX_OFFSET[2] = "Large/";
			TRACK_TEX_OFFSET[3] = "Large/";
			TRACK_TEX_OFFSET[4] = "Large/";
			GARAGE_CAR_TEX_OFFSET = "car_textures_512/";
			IN_GAME_CAR_TEX_OFFSET =  "car_textures_512/";
		} else if(DeviceClass.FastDevice == DEVICE_CLASS) {
			GARAGE_TEX_OFFSET[0] = "Large/";
			GARAGE_TEX_OFFSET[1] = "Large/";
			GARAGE_TEX_OFFSET[2] = "Large/";
			GARAGE_TEX_OFFSET[3] = "Large/";
			GARAGE_TEX_OFFSET[4] = "Large/";
			TRACK_TEX_OFFSET[0] = "Large/";
			TRACK_TEX_OFFSET[1] = "Large/";
			TRACK_TEX_OFFSET[2] = "Large/";
			TRACK_TEX_OFFSET[3] = "Large/";
			TRACK_TEX_OFFSET[4] = "Large/";
			GARAGE_CAR_TEX_OFFSET = "car_textures_512/";
			IN_GAME_CAR_TEX_OFFSET = "car_textures_512/";
		} else {
			GARAGE_TEX_OFFSET[0] = "Large/";
			GARAGE_TEX_OFFSET[1] = "Large/";
			GARAGE_TEX_OFFSET[2] = "Large/";
			GARAGE_TEX_OFFSET[3] = "Large/";
			GARAGE_TEX_OFFSET[4] = "Large/";
			TRACK_TEX_OFFSET[0] = "Large/";
			TRACK_TEX_OFFSET[1] = "Large/";
			TRACK_TEX_OFFSET[2] = "Large/";
			TRACK_TEX_OFFSET[3] = "Large/";
			TRACK_TEX_OFFSET[4] = "Large/";
			GARAGE_CAR_TEX_OFFSET = "car_textures_512/";
			IN_GAME_CAR_TEX_OFFSET =  "car_textures_512/";  
		}
	}
	
	// Initialize the Drifter Car Properties as per carIndex.
	public static void InitCarProperty(int carIndex) {
		// Cars 0 to 10 share turn speed, grip, drive ratio, shift points and torque shaping; only
		// MAX_TORQUE, ENGINE_SOUND and AUTO_UPDATE_INTERVAL vary. An index outside 0 to 10 matches
		// no branch and changes nothing, leaving the previous car's values in place.
		if(0 == carIndex) {
			TURN_SPEED = 0.12f;
			WHEEL_GRIP = 0.32f;
			DRIVE_RATIO = 4;
			MAX_TORQUE = 160;
			SHIFT_DOWN_RPM = 2500;
			SHIFT_UP_RPM = 5500;
			TORQUE_MULTI_1 = 2;
			TORQUE_MULTI_2 = 1;
			TORQUE_ADD_1 = 2;
			ENGINE_SOUND = "carengine_01";	
			
			// For torques 160 to 200 the interval follows 1 + (torque − 160) / 200, e.g. 180 gives
			// 1.1 for cars 2 and 8; cars with 205 or 215 use 1.25.
			AUTO_UPDATE_INTERVAL = 1f;
		} else if(1 == carIndex) {
			TURN_SPEED = 0.12f;
			WHEEL_GRIP = 0.32f;
			DRIVE_RATIO = 4;
			MAX_TORQUE =  170;
			SHIFT_DOWN_RPM = 2500;
			SHIFT_UP_RPM = 5500;
			TORQUE_MULTI_1 = 2;
			TORQUE_MULTI_2 = 1;
			TORQUE_ADD_1 = 2;
			ENGINE_SOUND = "carengine_02";	
			
			AUTO_UPDATE_INTERVAL = 1.05f;
			
		} else if(2 == carIndex) {
			TURN_SPEED = 0.12f;
			WHEEL_GRIP = 0.32f;
			DRIVE_RATIO = 4;
			MAX_TORQUE =  180;
			SHIFT_DOWN_RPM = 2500;
			SHIFT_UP_RPM = 5500;
			TORQUE_MULTI_1 = 2;
			TORQUE_MULTI_2 = 1;
			TORQUE_ADD_1 = 2;
			ENGINE_SOUND = "carengine_07";	
			
			AUTO_UPDATE_INTERVAL = 1.1f;
		} else if(3 == carIndex) {
			TURN_SPEED = 0.12f;
			WHEEL_GRIP = 0.32f;
			DRIVE_RATIO = 4;
			MAX_TORQUE =  190;
			SHIFT_DOWN_RPM = 2500;
			SHIFT_UP_RPM = 5500;
			TORQUE_MULTI_1 = 2;
			TORQUE_MULTI_2 = 1;
			TORQUE_ADD_1 = 2;
			ENGINE_SOUND = "carengine_04";	
			
			AUTO_UPDATE_INTERVAL = 1.15f;
		} else if(4 == carIndex) {
			TURN_SPEED = 0.12f;
			WHEEL_GRIP = 0.32f;
			DRIVE_RATIO = 4;
			MAX_TORQUE =  200;
			SHIFT_DOWN_RPM = 2500;
			SHIFT_UP_RPM = 5500;
			TORQUE_MULTI_1 = 2;
			TORQUE_MULTI_2 = 1;
			TORQUE_ADD_1 = 2;
			ENGINE_SOUND = "carengine_05";	
			
			AUTO_UPDATE_INTERVAL = 1.2f;
		} else if(5 == carIndex) {
			TURN_SPEED = 0.12f;
			WHEEL_GRIP = 0.32f;
			DRIVE_RATIO = 4;
			MAX_TORQUE =  215;
			SHIFT_DOWN_RPM = 2500;
			SHIFT_UP_RPM = 5500;
			TORQUE_MULTI_1 = 2;
			TORQUE_MULTI_2 = 1;
			TORQUE_ADD_1 = 2;
			ENGINE_SOUND = "carengine_06";	
			
			AUTO_UPDATE_INTERVAL = 1.25f;
		} else if(6 == carIndex) {
			// Cars 6 and 7 receive identical values, so selecting either gives the same handling,
			// engine sound and update interval.
			TURN_SPEED = 0.12f;
			WHEEL_GRIP = 0.32f;
			DRIVE_RATIO = 4;
			MAX_TORQUE =  205;
			SHIFT_DOWN_RPM = 2500;
			SHIFT_UP_RPM = 5500;
			TORQUE_MULTI_1 = 2;
			TORQUE_MULTI_2 = 1;
			TORQUE_ADD_1 = 2;
			ENGINE_SOUND = "carengine_04";	
			
			AUTO_UPDATE_INTERVAL = 1.25f;
		} else if(7 == carIndex) {
			TURN_SPEED = 0.12f;
			WHEEL_GRIP = 0.32f;
			DRIVE_RATIO = 4;
			MAX_TORQUE =  205;
			SHIFT_DOWN_RPM = 2500;
			SHIFT_UP_RPM = 5500;
			TORQUE_MULTI_1 = 2;
			TORQUE_MULTI_2 = 1;
			TORQUE_ADD_1 = 2;
			ENGINE_SOUND = "carengine_04";	
			
			AUTO_UPDATE_INTERVAL = 1.25f;
		} else if(8 == carIndex) {
			TURN_SPEED = 0.12f;
			WHEEL_GRIP = 0.32f;
			DRIVE_RATIO = 4;
			MAX_TORQUE =  180;
			SHIFT_DOWN_RPM = 2500;
			SHIFT_UP_RPM = 5500;
			TORQUE_MULTI_1 = 2;
			TORQUE_MULTI_2 = 1;
			TORQUE_ADD_1 = 2;
			ENGINE_SOUND = "carengine_01";	
			
			AUTO_UPDATE_INTERVAL = 1.1f;
		} else if(9 == carIndex) {
			TURN_SPEED = 0.12f;
			WHEEL_GRIP = 0.32f;
			DRIVE_RATIO = 4;
			MAX_TORQUE =  190;
			SHIFT_DOWN_RPM = 2500;
			SHIFT_UP_RPM = 5500;
			TORQUE_MULTI_1 = 2;
			TORQUE_MULTI_2 = 1;
			TORQUE_ADD_1 = 2;
			ENGINE_SOUND = "carengine_02";	
			
			AUTO_UPDATE_INTERVAL = 1.15f;
		}  else if(10 == carIndex) {
			TURN_SPEED = 0.12f;
			WHEEL_GRIP = 0.32f;
			DRIVE_RATIO = 4;
			MAX_TORQUE =  215;
			SHIFT_DOWN_RPM = 2500;
			SHIFT_UP_RPM = 5500;
			TORQUE_MULTI_1 = 2;
			TORQUE_MULTI_2 = 1;
			TORQUE_ADD_1 = 2;
			ENGINE_SOUND = "carengine_04";	
			
			AUTO_UPDATE_INTERVAL = 1.25f;
		} 
	}	
	
	// Initialize the Camera Properties as per modeIndex.
	public static void InitCameraProperty(int modeIndex) {
		// This write runs before the mode check, so REPLAY_CAM_FOV is saved even when modeIndex
		// matches no branch.
		PlayerPrefs.SetInt(KEY_REPLAY_CAM_FOV, REPLAY_CAM_FOV);
		// The three modes share distance 10 and smoothing 0.12 and differ only in height (−5,
		// −2.5, 0.25) and X factor (−18, −17.5, −16).
		if( 0 == modeIndex ) {
			CAMERA_HEIGHT = -5f;
			CAMERA_DIST = 10f;
			CAMERA_SMOOTH = 0.12f;
			CAMERA_X_FACTOR = -18f;
		} else if( 1 == modeIndex ) {
			CAMERA_HEIGHT = -2.5f;
			CAMERA_DIST = 10f;
			CAMERA_SMOOTH = 0.12f;
			CAMERA_X_FACTOR = -17.5f;
		} else if( 2 == modeIndex ) {
			CAMERA_HEIGHT = 0.25f;
			CAMERA_DIST = 10f;
			CAMERA_SMOOTH = 0.12f;
			CAMERA_X_FACTOR = -16.0f;
		}
	}
	
	// Initialize the Properties as per modeIndex & trackIndex.
	public static void InitProperty(int modeIndex, int trackIndex) {
		
		// The track blocks are separate if statements, but each compares trackIndex to a different
		// constant, so at most one runs; a trackIndex outside 0 to 7 or a modeIndex outside 0 to 2
		// assigns nothing and keeps the earlier race settings.
		if(0 == trackIndex) {
			// Within every track, modes 0, 1 and 2 follow the BEGINNER, AMATEUR and PRO rows of
			// the table near the top and cut RACE_TIME by 30 per step, e.g. 210, 180 and 150 here;
			// the Golden threshold rises with each mode.
			if(0 == modeIndex) {
				LAP_COUNT = 3;
				RACE_TIME = 210;
				GOLDEN_CUP_PTS = 25000;
				SILVER_CUP_PTS = 17500;
				BRONZE_CUP_PTS = 10000;
				SPEED_MIN = 30;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.3f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 15;
				ANGLE_MAX = 45;
				// COMBO_DELAY shortens by 0.1 per mode, 1.7 to 1.5, reducing the delay between
				// combo multipliers as the mode rises.
				COMBO_DELAY = 1.7f;
				DISPLAY_DELAY = 3;
				// Every listed case sets LOSE_POINT_RB_HIT to false and DISPLAY_DELAY to 3, so
				// after a matching call these no longer depend on track or mode.
				LOSE_POINT_RB_HIT = false;
			}
			if(1 == modeIndex) {
				LAP_COUNT = 3;
				RACE_TIME = 180;
				GOLDEN_CUP_PTS = 50000;
				SILVER_CUP_PTS = 35000;
				BRONZE_CUP_PTS = 25000;
				SPEED_MIN = 32.5f;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.4f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 17.5f;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.6f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}
			if(2 == modeIndex) {
				LAP_COUNT = 3;
				RACE_TIME = 150;
				GOLDEN_CUP_PTS = 100000;
				SILVER_CUP_PTS = 75000;
				BRONZE_CUP_PTS = 50000;
				SPEED_MIN = 35;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.5f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 20;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.5f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}			
		} 
		
		if(1 == trackIndex) {
			if(0 == modeIndex) {
				LAP_COUNT = 4;
				RACE_TIME = 270;
				GOLDEN_CUP_PTS = 75000;
				SILVER_CUP_PTS = 62500;
				BRONZE_CUP_PTS = 50000;
				SPEED_MIN = 30;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.3f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 15;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.7f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}
			if(1 == modeIndex) {
				LAP_COUNT = 4;
				RACE_TIME = 240;
				GOLDEN_CUP_PTS = 100000;
				SILVER_CUP_PTS = 75000;
				BRONZE_CUP_PTS = 50000;
				SPEED_MIN = 32.5f;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.4f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 17.5f;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.6f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}
			if(2 == modeIndex) {
				LAP_COUNT = 4;
				RACE_TIME = 210;
				GOLDEN_CUP_PTS = 150000;
				SILVER_CUP_PTS = 125000;
				BRONZE_CUP_PTS = 100000;
				SPEED_MIN = 35;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.5f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 20;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.5f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}			
		}

		if(2 == trackIndex) {
			if(0 == modeIndex) {
				LAP_COUNT = 5;
				RACE_TIME = 330;
				GOLDEN_CUP_PTS = 100000;
				SILVER_CUP_PTS = 75000;
				BRONZE_CUP_PTS = 50000;
				SPEED_MIN = 30;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.3f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 15;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.7f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}
			if(1 == modeIndex) {
				LAP_COUNT = 5;
				RACE_TIME = 300;
				GOLDEN_CUP_PTS = 150000;
				SILVER_CUP_PTS = 125000;
				BRONZE_CUP_PTS = 100000;
				SPEED_MIN = 32.5f;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.4f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 17.5f;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.6f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}
			if(2 == modeIndex) {
				LAP_COUNT = 5;
				RACE_TIME = 270;
				GOLDEN_CUP_PTS = 200000;
				SILVER_CUP_PTS = 175000;
				BRONZE_CUP_PTS = 150000;
				SPEED_MIN = 35;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.5f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 20;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.5f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}			
		}			
		
		if(3 == trackIndex) {
			if(0 == modeIndex) {
				LAP_COUNT = 5;
				RACE_TIME = 330;
				GOLDEN_CUP_PTS = 250000;
				SILVER_CUP_PTS = 225000;
				BRONZE_CUP_PTS = 200000;
				SPEED_MIN = 30;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.3f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 15;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.7f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}
			if(1 == modeIndex) {
				LAP_COUNT = 5;
				RACE_TIME = 300;
				GOLDEN_CUP_PTS = 300000;
				SILVER_CUP_PTS = 275000;
				BRONZE_CUP_PTS = 250000;
				SPEED_MIN = 32.5f;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.4f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 17.5f;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.6f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}
			if(2 == modeIndex) {
				LAP_COUNT = 5;
				RACE_TIME = 270;
				GOLDEN_CUP_PTS = 350000;
				SILVER_CUP_PTS = 325000;
				BRONZE_CUP_PTS = 300000;
				SPEED_MIN = 35;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.5f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 20;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.5f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}
		}

		if(4 == trackIndex) {
			if(0 == modeIndex) {
				LAP_COUNT = 5;
				RACE_TIME = 330;
				GOLDEN_CUP_PTS = 300000;
				SILVER_CUP_PTS = 275000;
				BRONZE_CUP_PTS = 250000;
				SPEED_MIN = 30;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.3f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 15;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.7f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}
			if(1 == modeIndex) {
				LAP_COUNT = 5;
				RACE_TIME = 300;
				GOLDEN_CUP_PTS = 350000;
				SILVER_CUP_PTS = 325000;
				BRONZE_CUP_PTS = 300000;
				SPEED_MIN = 32.5f;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.4f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 17.5f;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.6f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}
			if(2 == modeIndex) {
				LAP_COUNT = 5;
				RACE_TIME = 270;
				GOLDEN_CUP_PTS = 400000;
				SILVER_CUP_PTS = 375000;
				BRONZE_CUP_PTS = 350000;
				SPEED_MIN = 35;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.5f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 20;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.5f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}			
		} 

		if(5 == trackIndex) {
			if(0 == modeIndex) {
				// Track 5 is the only one with 10 laps and the longest times, 540 down to 480;
				// track 0 uses 3 laps, track 1 uses 4 and the rest 5.
				LAP_COUNT = 10;
				RACE_TIME = 540;
				GOLDEN_CUP_PTS = 250000;
				SILVER_CUP_PTS = 225000;
				BRONZE_CUP_PTS = 200000;
				SPEED_MIN = 30;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.3f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 15;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.7f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}
			if(1 == modeIndex) {
				LAP_COUNT = 10;
				RACE_TIME = 510;
				GOLDEN_CUP_PTS = 300000;
				SILVER_CUP_PTS = 275000;
				BRONZE_CUP_PTS = 250000;
				SPEED_MIN = 32.5f;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.4f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 17.5f;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.6f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}
			if(2 == modeIndex) {
				LAP_COUNT = 10;
				RACE_TIME = 480;
				GOLDEN_CUP_PTS = 350000;
				SILVER_CUP_PTS = 325000;
				BRONZE_CUP_PTS = 300000;
				SPEED_MIN = 35;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.5f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 20;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.5f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}			
		}

		if(6 == trackIndex) {
			if(0 == modeIndex) {
				LAP_COUNT = 5;
				RACE_TIME = 330;
				GOLDEN_CUP_PTS = 125000;
				SILVER_CUP_PTS = 100000;
				BRONZE_CUP_PTS = 75000;
				SPEED_MIN = 30;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.3f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 15;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.7f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}
			if(1 == modeIndex) {
				LAP_COUNT = 5;
				RACE_TIME = 300;
				GOLDEN_CUP_PTS = 150000;
				SILVER_CUP_PTS = 125000;
				BRONZE_CUP_PTS = 100000;
				SPEED_MIN = 32.5f;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.4f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 17.5f;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.6f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}
			if(2 == modeIndex) {
				LAP_COUNT = 5;
				RACE_TIME = 270;
				GOLDEN_CUP_PTS = 175000;
				SILVER_CUP_PTS = 150000;
				BRONZE_CUP_PTS = 125000;
				SPEED_MIN = 35;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.5f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 20;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.5f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}			
		}	

		// Tracks 6 and 7 share lap counts, times, speeds, zone times, angles and delays with
		// tracks 2 to 4, so among those five tracks only the cup thresholds differ.
		if(7 == trackIndex) {
			if(0 == modeIndex) {
				LAP_COUNT = 5;
				RACE_TIME = 330;
				GOLDEN_CUP_PTS = 150000;
				SILVER_CUP_PTS = 125000;
				BRONZE_CUP_PTS = 100000;
				SPEED_MIN = 30;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.3f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 15;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.7f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}
			if(1 == modeIndex) {
				LAP_COUNT = 5;
				RACE_TIME = 300;
				GOLDEN_CUP_PTS = 175000;
				SILVER_CUP_PTS = 150000;
				BRONZE_CUP_PTS = 125000;
				SPEED_MIN = 32.5f;
				SPEED_MAX = 60;
				ZONE_TIME_MIN = 0.4f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 17.5f;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.6f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}
			if(2 == modeIndex) {
				LAP_COUNT = 5;
				RACE_TIME = 270;
				GOLDEN_CUP_PTS = 200000;
				SILVER_CUP_PTS = 175000;
				BRONZE_CUP_PTS = 150000;
				SPEED_MIN = 35;
				SPEED_MAX = 60;				
				ZONE_TIME_MIN = 0.5f;
				ZONE_TIME_MAX = 5f;
				ANGLE_MIN = 20;
				ANGLE_MAX = 45;
				COMBO_DELAY = 1.5f;
				DISPLAY_DELAY = 3;
				LOSE_POINT_RB_HIT = false;
			}			
		}
	}
	
	// Gets the track index through Track Constant string.
	public static int GetTrackIndex(string trackName) {
		// Matching uses C# string equality, which is exact and case-sensitive; the returned 0 to 7
		// lines up with the trackIndex blocks in InitProperty.
		if(trackName == CONST.TRACK1 ) {
			return 0;
		} else if(trackName == CONST.TRACK2) {
			return 1;
		} else if(trackName == CONST.TRACK3) {
			return 2;
		} else if(trackName == CONST.TRACK4 ) {
			return 3;
		} else if(trackName == CONST.TRACK5) {
			return 4;
		}  else if(trackName == CONST.TRACK6) {
			return 5;
		}  else if(trackName == CONST.TRACK7) {
			return 6;
		}  else if(trackName == CONST.TRACK8) {
			return 7;
		} else {
			// A null or unrecognised name falls through to 0, the same result as TRACK1, so
			// callers cannot tell an unknown name from the first track.
			return 0;
		}
	}
}
