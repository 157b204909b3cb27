/*
 * Buy-now screen. When CONST.IS_IPAD is set, Awake loads a large background from Resources and
 * Start puts it on bg with a fixed inset. The buttons return to the main menu, open the learn-more
 * scene or open the store page held in openingURL.
 */
using UnityEngine;

public class BuyNowController : UIController
{
    private const string ASSETS_PATH = "Images/buy_now/ipad/buynow_background";

    public GUITexture bg;

    private Texture bigTex;

    private string openingURL = "http://phobos.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=YOUR_APP_ID&mt=8";

    public void Awake ()
    {
        base.Awake ();

        GameUtil.AdjustGUIText (FindObjectsOfType(typeof(GUIText)));
        GameUtil.AdjustGUITexture (FindObjectsOfType (typeof(GUITexture)));

        if (CONST.IS_IPAD) { 
            bigTex = Resources.Load (ASSETS_PATH, typeof(Texture)) as Texture;
        }
    }

    public override void Start ()
    {
        base.Start ();

        Invoke ("HideLoadingScreen", 1f);

        if (CONST.IS_IPAD) {
            // A fixed 1024 by 768 pixel rect, not the current Screen size; bigTex was loaded in
            // Awake, which runs first.
            bg.pixelInset = new Rect (0, 0, 1024, 768);

            bg.texture = bigTex;
        }
    }

    public void OnBack ()
    {
        PlaySoundById(UISound.SELECT_SOUND);
        StartCoroutine (LoadLevelByName (CONST.MAIN_MENU));
    }

    public void OnFeatures()
    {
        PlaySoundById(UISound.SELECT_SOUND);
        StartCoroutine(LoadLevelByName(CONST.LEARN_MORE));
    }

    public void OnPurchase ()
    {
        PlaySoundById(UISound.SELECT_SOUND);
        Application.OpenURL(openingURL);
    }
}
