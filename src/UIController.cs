/*
 * Base class for menu screens. Awake resets PlayerPrefs flags and starts the intro music loop.
 * HideLoadingScreen removes loading screen objects. LoadLevelByName shows a loading screen,
 * records where to go, and loads DUMMY_SCENE. Subclasses override Awake, Start and Update, and
 * must call base.Awake.
 */
using System.Collections;
using UnityEngine;

public class UIController : MonoBehaviour {

	/// <summary>
	/// Read in Awake, so a subclass that wants silence must clear it before base.Awake runs.
	/// </summary>
	protected bool playUIMusic = true;
	public virtual void Awake() {
		PlayerPrefs.SetInt("_in_game", 0);
		PlayerPrefs.SetInt("_hide_loading", 1);
		
		if(playUIMusic) {
			UIMusicController.GetInstance().PlayMusic(UIMusicController.INTRO_LOOP);
		}
		
		print("Awake Called................");
		
		print("Loaded Level: " + Application.loadedLevelName);
	}
	
	public virtual void Start() {
	}
	
	private void HideLoadingScreen() {
		Object[] gObjs = FindObjectsOfType(typeof(loadingScreenManager));
		
		if ((gObjs != null) && (gObjs.Length > 0)) {
			for(int i = 0; i < gObjs.Length; i++) {
				GameObject gObj = (gObjs[i] as loadingScreenManager).gameObject;
				(gObjs[i] as loadingScreenManager).hideAll();
				Destroy(gObj);
			}	
		}
	}
	
	public virtual void Update() {
	}
	
	private void StartBGMusic() {
		if(playUIMusic) {
			PlayerPrefs.SetString("_music_filename", UIMusicController.INTRO_LOOP);
			PlayerPrefs.SetInt("_play_music", 1);
		}
	}
	
	public void PlaySoundById(UISound id) {
		UISoundController.GetInstance().PlaySoundById(id);
	}
	
	public IEnumerator LoadLevelByName(string levelName) {
		PlayerPrefs.SetInt("_waiting_lock", 1);
		PlayerPrefs.SetInt("_show_loading", 1);
		PlayerPrefs.SetInt("_use_loading_tire", 1);
		PopUpManager.GetInstance().SendMessage("HidePopUp");
		
		// Saves the scene being left, so screens such as the tutorial can route back to it.
		PlayerPrefs.SetString(CONST.KEY_PREV_SCENE, Application.loadedLevelName);
		Instantiate(Resources.Load("Prefabs/UI/loadingScreenManager"));
		System.GC.Collect();
		yield return new WaitForSeconds(.4f);
		PlayerPrefs.SetInt("_waiting_lock", 0);
		while(PlayerPrefs.GetInt("_waiting_lock", 1) != 0) {
			print("Waiting...");
			yield return 0;
		}
		
		yield return new WaitForSeconds(1);
		PlayerPrefs.SetString(CONST.KEY_CURRENT_SCENE, levelName);
		PlayerPrefs.SetInt("_show_ad", 1);
		
		print("Loading...");
		// Loads DUMMY_SCENE rather than levelName; the real target travels through
		// KEY_CURRENT_SCENE.
		Application.LoadLevel(CONST.DUMMY_SCENE);
	}
}
