using System.Collections;
using UnityEngine;

//class used to switch std loading screens for gameplay.
public class loadingScreenManager : MonoBehaviour {

	private Texture theTexture;

	public int defaultLoadScreen;
	private string thePath;

	private ArrayList screens;
	
	private GameObject uiCam;
	
	private void Awake() {
		// Survives the scene load so it covers the transition until the next scene's
		// HideLoadingScreen destroys it.
		DontDestroyOnLoad(this);
		
		// Time.time is small early on, so the seed varies little between runs.
		Random.seed = (int)Time.time;

		// Large z puts this GUI texture in front of other GUI elements.
		transform.position = new Vector3(transform.position.x, transform.position.y, 90000);
		
		showLoader(defaultLoadScreen);
		GameUtil.AdjustGUITexture(FindObjectsOfType(typeof(GUITexture)));
		
		if(CONST.IS_IPAD) {
			GameObject blackOut = Instantiate(Resources.Load("Prefabs/UI/BlackFade")) as GameObject;
			blackOut.name = "BlackFade";
			DontDestroyOnLoad(blackOut);
		}
	}
	
	private void RemoveBlackOut() {
		GameObject obj = GameObject.Find("BlackFade");
		if(obj) {
			Destroy(obj);
		}
	}
	
	public void hideAll() {
		RemoveBlackOut();
		guiTexture.enabled = false;
		// Tells other code the loader is gone; UIController.Awake also sets this flag.
		PlayerPrefs.SetInt("_hide_loading", 1);
	}
	
	public void showLoader(int num) {
		theTexture = null;

		screens = new ArrayList();
		//to make things ez just add screen path here...
		screens.Add("loadingscreen_01");
		screens.Add("loadingscreen_02");
		screens.Add("loadingscreen_03");
		screens.Add("loadingscreen_04");
		
		//now select one at random
		num = Random.Range(0, 4);
		thePath = "Images/loading_screens/" + screens[num];
		theTexture = Resources.Load(thePath, typeof(Texture)) as Texture;

		//if i have both elements show the panel
		if(theTexture && guiTexture){
			guiTexture.texture = theTexture;
			guiTexture.enabled = true;
		}
	}
}
