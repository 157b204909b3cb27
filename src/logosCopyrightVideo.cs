/*
 * Runs the startup splash. Awake detects an iPad by device generation and sets the global CONST
 * flags for iPad, UI offset and device class. It also resets the leaderboard type to global. Start
 * scales the GUI, swaps in a 1024x768 splash on iPad, fixes autorotation to landscape left, and
 * starts a timed chain. The intro audio plays at 2 seconds, the logo clears 6 seconds later, and
 * the main menu loads 2 seconds after that, 10 seconds after Start in total.
 */
using UnityEngine;

public class logosCopyrightVideo : MonoBehaviour {

	public GameObject ratRodLogo;
	
	private Texture bigTex;
	public void Awake() {
		string m = iPhoneSettings.model;
		
		// These globals must be set here, before later scenes read CONST.IS_IPAD and UI_Y_OFFSET;
		// the "__iPad__" PlayerPrefs entry keeps the result across sessions.
		if(iPhoneSettings.generation == iPhoneGeneration.iPad1Gen) {
			 PlayerPrefs.SetInt("__iPad__", 1);
			 CONST.IS_IPAD = true;
			 CONST.UI_Y_OFFSET = 85;
			 bigTex = Resources.Load("Images/Extra/RR_intro_1024", typeof(Texture)) as Texture;
	 	}else {
	 		 PlayerPrefs.SetInt("__iPad__", 0);
			 CONST.IS_IPAD = false;
			 CONST.UI_Y_OFFSET = 0;
	 	}

		DefineDeviceClass();
		
		print("iPhone Model:" + m);
		
		//Default Setting
		PlayerPrefs.SetInt(CONST.KEY_LEADER_BOARD_TYPE, (int)LeaderBoardType.GLOBAL);
	}
	
	
	private void Start() {
		GameUtil.AdjustGUIText(FindObjectsOfType(typeof(GUIText)));
        GameUtil.AdjustGUITexture(FindObjectsOfType(typeof(GUITexture)));
        
        if(CONST.IS_IPAD) {
        	// bigTex is loaded only in Awake's iPad branch, so it is used only under the same
        	// condition.
        	guiTexture.pixelInset = new Rect(0, 0, 1024, 768);
        	guiTexture.texture = bigTex;
        }

		CONST.InitTextureProperty();
		
		iPhoneSettings.screenCanDarken = false;
		iPhoneKeyboard.autorotateToPortrait = false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		iPhoneKeyboard.autorotateToLandscapeRight = false;
		// Only landscape left stays allowed for autorotation.
		iPhoneKeyboard.autorotateToLandscapeLeft = true;
		
		Invoke("playAudioIntro", 2.0f);
	}

	private void playAudioIntro() {
		audio.Play();
		Invoke("clearLogo", 6.0f);
	}
	
	private void clearLogo() {
		if(!CONST.IS_IPAD) {
			// The separate logo object is hidden only on non-iPad devices.
			ratRodLogo.guiTexture.enabled = false;
		}
		Invoke("gotoMenu", 2.0f);
	}
	
	private void gotoMenu() {
		Application.LoadLevel(CONST.MAIN_MENU);
	}
	
	/// <summary>
	/// Maps each listed generation to a speed class; iPad1Gen gets UltarDevice and any unlisted
	/// generation defaults to FastDevice.
	/// </summary>
	private void DefineDeviceClass() {
		if(iPhoneSettings.generation == iPhoneGeneration.iPhone) {
			CONST.DEVICE_CLASS = DeviceClass.SlowDevice;
		}else if(iPhoneSettings.generation == iPhoneGeneration.iPhone3G) {
			CONST.DEVICE_CLASS = DeviceClass.MediumDevice;
		}else if(iPhoneSettings.generation == iPhoneGeneration.iPhone3GS) {
			CONST.DEVICE_CLASS = DeviceClass.FastDevice;
		}else if(iPhoneSettings.generation == iPhoneGeneration.iPodTouch1Gen) {
			CONST.DEVICE_CLASS = DeviceClass.SlowDevice;
		} else if (iPhoneSettings.generation == iPhoneGeneration.iPodTouch2Gen) {
			CONST.DEVICE_CLASS = DeviceClass.MediumDevice;
		} else if (iPhoneSettings.generation == iPhoneGeneration.iPodTouch3Gen) {
			CONST.DEVICE_CLASS = DeviceClass.FastDevice;
		} else if (iPhoneSettings.generation == iPhoneGeneration.iPad1Gen) {
			CONST.DEVICE_CLASS = DeviceClass.UltarDevice;
		}else {
			CONST.DEVICE_CLASS = DeviceClass.FastDevice;
		}
	}
}
