/*
 * Shows partner links. Each link handler stores its target in openingURL and asks PopUpManager for
 * a yes/no popup, which reports the answer to OnPopUpCallBack on this object. Only PopUp_Yes opens
 * the stored address through Application.OpenURL, so the button pressed last decides the
 * destination. Back returns to the bonus scene.
 */
using UnityEngine;

public class BonusPartnerController : UIController
{
    /// <summary>
    /// Null until a link button is pressed; each handler sets it before showing the popup, because
    /// the callback reads it.
    /// </summary>
    private string openingURL;

    public override void Awake ()
    {
        base.Awake ();

        GameUtil.AdjustGUITexture (FindObjectsOfType (typeof(GUITexture)));
    }

    public override void Start ()
    {
        base.Start ();

        Invoke ("HideLoadingScreen", 1f);
    }


    /// <summary>
    /// Any answer other than PopUp_Yes only logs the response, and the stored address stays for the
    /// next press.
    /// </summary>
    private void OnPopUpCallBack (PopUpResponse pType)
    {
        print (pType.ToString());
        if (pType == PopUpResponse.PopUp_Yes) {
            Application.OpenURL (openingURL);
        }
    }

    private void OnBack ()
    {
        PlaySoundById(UISound.SELECT_SOUND);
        StartCoroutine (LoadLevelByName (CONST.BONUS));
    }

    /// <summary>
    /// Every link handler follows the same steps: select sound, set the address, then the popup
    /// with the exit-app text and exit title.
    /// </summary>
    private void OnDMCC ()
    {
        PlaySoundById(UISound.SELECT_SOUND);
        openingURL = "http://www.drift-series.example/";
        PopUpManager.GetInstance ().ShowYesNoPopUp (PopUpBodyText.ExitApp, this.gameObject, "OnPopUpCallBack", PopUpTitleId.PopUp_Title_Exit);
    }

    private void OnOnderGround ()
    {
        PlaySoundById(UISound.SELECT_SOUND);
        openingURL = "http://www.design-studio.example/";
        PopUpManager.GetInstance ().ShowYesNoPopUp (PopUpBodyText.ExitApp, this.gameObject, "OnPopUpCallBack", PopUpTitleId.PopUp_Title_Exit);
    }

    private void OnGoodFight ()
    {
        PlaySoundById(UISound.SELECT_SOUND);
        openingURL = "http://www.music-label.example/";
        PopUpManager.GetInstance ().ShowYesNoPopUp (PopUpBodyText.ExitApp, this.gameObject, "OnPopUpCallBack", PopUpTitleId.PopUp_Title_Exit);
    }

    private void OnAbomination ()
    {
        PlaySoundById(UISound.SELECT_SOUND);
        openingURL = "http://www.myspace.com/bandone";
        PopUpManager.GetInstance ().ShowYesNoPopUp (PopUpBodyText.ExitApp, this.gameObject, "OnPopUpCallBack", PopUpTitleId.PopUp_Title_Exit);
    }

    private void OnConditions ()
    {
        PlaySoundById(UISound.SELECT_SOUND);
        openingURL = "http://www.myspace.com/bandtwo";
        PopUpManager.GetInstance ().ShowYesNoPopUp (PopUpBodyText.ExitApp, this.gameObject, "OnPopUpCallBack", PopUpTitleId.PopUp_Title_Exit);
    }

    private void OnRoyalPurple ()
    {
        PlaySoundById(UISound.SELECT_SOUND);
        openingURL = "http://oil-brand.example";
        PopUpManager.GetInstance ().ShowYesNoPopUp (PopUpBodyText.ExitApp, this.gameObject, "OnPopUpCallBack", PopUpTitleId.PopUp_Title_Exit);
    }

    private void OnViewsOurGame ()
    {
        PlaySoundById(UISound.SELECT_SOUND);

        // A market: scheme URI rather than a web address, passed to the same OpenURL call.
        openingURL = "market://search?q=ratrod";
        PopUpManager.GetInstance ().ShowYesNoPopUp (PopUpBodyText.ExitApp, this.gameObject, "OnPopUpCallBack", PopUpTitleId.PopUp_Title_Exit);
    }
}
