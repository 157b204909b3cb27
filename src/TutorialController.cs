/*
 * Steps through six how-to-play pages. Each OnTouch loads the next page texture into canvBtn.
 * After the last page it returns to car selection or to options, depending on the previous scene
 * stored in PlayerPrefs.
 */
using UnityEngine;

public class TutorialController : UIController {

	private const string ASSETS_PATH = "Images/tutorial/";
	public UITextureButton canvBtn;
	
	/// <summary>
	/// Starts at 1, so the first touch loads page 2.
	/// </summary>
	private int index = 1;
	private string namePreFix = "howtoplay_page0";
	
	public override void Awake() {
		base.Awake();
		GameUtil.AdjustGUITexture(FindObjectsOfType(typeof(GUITexture)));
	}
	
	public override void Start() {
		base.Start();
		
		Invoke("HideLoadingScreen", 1);
	}
	
	private void OnTouch() {
		index ++;
		
		// Index 7 ends the tutorial. Any stored previous scene other than CAR_SELECTION, including
		// the default, leads to options.
		if(index > 6) {
			PlaySoundById(UISound.SELECT_SOUND);
			string prevScene = PlayerPrefs.GetString(CONST.KEY_PREV_SCENE, CONST.OPTIONS);
			if(prevScene == CONST.CAR_SELECTION) {
				StartCoroutine(LoadLevelByName(CONST.CAR_SELECTION));
			} else {
				StartCoroutine(LoadLevelByName(CONST.OPTIONS));
			}
		}else {
			Texture tex = LoadTexture(namePreFix + index);
			// The same texture is cast to Texture2D for both states, so the page does not change
			// while it is pressed.
			canvBtn.normalImage = (Texture2D)tex;
			canvBtn.touchedImage = (Texture2D)tex;
			
			PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		}
	}
	
	private Texture LoadTexture(string fileName) {
		string texPath = ASSETS_PATH + fileName;
		Texture tex = Resources.Load(texPath, typeof(Texture)) as Texture;
		return tex;
	}
}
