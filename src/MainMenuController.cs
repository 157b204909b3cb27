/*
 * Main menu screen. Awake rescales every GUI text and texture, and Start hides the loading screen
 * after one second. Start also sets the ad flag, then runs the fresh-install setup on the first
 * launch or checks the app's validity on later launches. An invalid app gets an exit pop-up that
 * opens the store page and quits. Each menu button plays the select sound, then loads its scene or
 * quits.
 */
using UnityEngine;

public class MainMenuController : UIController {
    private string openingURL;

    public void Awake () {
		base.Awake();
        GameUtil.AdjustGUIText(FindObjectsOfType(typeof(GUIText)));
		GameUtil.AdjustGUITexture(FindObjectsOfType(typeof(GUITexture)));
    }

    public override void Start() {
		base.Start();
        Invoke("HideLoadingScreen", 1);

        PlayerPrefs.SetInt("_show_ad", 1);
        // A run count of 1 marks the first launch, so the validity check is skipped until the next
        // launch.
        if (CONST.APP_RUN_COUNT == 1) {
            Utils.FreshInstall();
        } else {
            print ("iPhoneUtils.isApplicationGenuineAvailable: " + iPhoneUtils.isApplicationGenuineAvailable);
            CheckValidity();
        }
    }

    private void CheckValidity() {
        bool authenticated = Utils.IsValidApp();
        print ("App Validity: " + authenticated);
        if (!authenticated) {
            // Passes this object and the method name OnGotoMarket to the pop-up along with the
            // message and title.
            PopUpManager.GetInstance().ShowInfoPopUp(PopUpBodyText.INVALID_APP, gameObject,
            "OnGotoMarket", PopUpTitleId.PopUp_Title_Exit);
        }
    }

    private void OnGotoMarket() {
        Application.OpenURL("https://market.android.com/details?id=com.example.driftmania");
	    Application.Quit();
    }

    public void OnDrift() {
        PlaySoundById(UISound.SELECT_SOUND);
        // Drift and practice differ only in the drift type they store before loading car
        // selection.
        PlayerPrefs.SetString(CONST.KEY_DRIFT_TYPE, CONST.DRIFT_TYPE1);
		StartCoroutine(LoadLevelByName(CONST.CAR_SELECTION));
    }

    public void OnPractice() {
        PlaySoundById(UISound.SELECT_SOUND);
        PlayerPrefs.SetString(CONST.KEY_DRIFT_TYPE, CONST.DRIFT_TYPE2);
		StartCoroutine(LoadLevelByName(CONST.CAR_SELECTION));
    }

    public void OnOptions() {
        PlaySoundById(UISound.SELECT_SOUND);
		StartCoroutine(LoadLevelByName(CONST.OPTIONS));
    }

    public void OnBonus() {
        PlaySoundById(UISound.SELECT_SOUND);
		StartCoroutine(LoadLevelByName(CONST.BONUS));
    }

    public void OnLeaderBoard() {
        PlaySoundById(UISound.SELECT_SOUND);
		StartCoroutine(LoadLevelByName(CONST.LEADER_BOARD));
    }

    public void OnExit() {
        PlaySoundById(UISound.SELECT_SOUND);
        Application.Quit();
    }

    /// <summary>
    /// Only a yes response opens openingURL; any other response is only logged.
    /// </summary>
    private void OnPopUpCallBack(PopUpResponse pType) {
        print (pType.ToString());
        if (pType == PopUpResponse.PopUp_Yes) {
            Application.OpenURL(openingURL);
        }
    }
}
