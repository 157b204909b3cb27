/*
 * Loads the saved current scene, or the main menu if none is saved, on the first frame.
 */
using UnityEngine;

public class DummyLoader : MonoBehaviour {

    private bool isLoading = false;

    void Start () {
    }
    void Update () {
	    // The flag stops later frames from starting the load again.
	    if (!isLoading) {
	        isLoading = true;
	        string currentScene = PlayerPrefs.GetString (CONST.KEY_CURRENT_SCENE, CONST.MAIN_MENU);
            Application.LoadLevel (currentScene);
	    }
    }
}
