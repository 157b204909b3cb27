/*
 * Shows a four-photo bonus gallery. Start loads four textures from Resources under a folder that
 * Awake extends when CONST.IS_IPAD is set, and each thumbnail handler shows one photo full screen
 * on fsGO. While a photo is up, LockAllButton moves the thumbnail textures to layer 2. A
 * TouchToSkip component added to fsGO is pointed at OnFullScreenTouch, which hides the photo and
 * puts the thumbnails back on layer 17 after 1.5 s. Back and partner buttons play a sound and load
 * other scenes.
 */
using UnityEngine;

public class BonusController : UIController
{
   
    /// <summary>
    /// Not const because Awake appends "ipad/" to it, and Start reads it after that, so the photos
    /// load from that subfolder.
    /// </summary>
    private string ASSETS_PATH = "Images/bonus_photos/";

    public GameObject fsGO;

    private Texture image1;
    private Texture image2;
    private Texture image3;
    private Texture image4;

    private TouchToSkip tSkip;

    public override void Awake ()
    {
        base.Awake ();

        GameUtil.AdjustGUITexture (FindObjectsOfType (typeof(GUITexture)));

        if (CONST.IS_IPAD) {
            ASSETS_PATH = ASSETS_PATH + "ipad/";

            // The full-screen photo is stretched over the whole screen, in pixels.
            fsGO.guiTexture.pixelInset = new Rect(0f,0f,Screen.width,Screen.height);
        }

        // Stays hidden until a thumbnail is tapped.
        fsGO.active = false;
    }

    public override void Start ()
    {
        base.Start ();

        Invoke ("HideLoadingScreen", 1f);

        image1 = LoadTexture ("image01");
        image2 = LoadTexture ("image02");
        image3 = LoadTexture ("image03");
        image4 = LoadTexture ("image04");

    }

    private Texture LoadTexture (string fileName)
    {
        string file = ASSETS_PATH + fileName;
        
        Texture tex = Resources.Load (file, typeof(Texture)) as Texture;

        return tex;
    }

    private void OnBack ()
    {
        PlaySoundById(UISound.SELECT_SOUND);
        StartCoroutine (LoadLevelByName (CONST.MAIN_MENU));
    }

    private void OnViewPartners ()
    {
        PlaySoundById(UISound.SELECT_SOUND);
        StartCoroutine (LoadLevelByName (CONST.BONUS_PARTNER));
    }

    private void OnThumb1 ()
    {
        fsGO.active = true;
        fsGO.guiTexture.texture = image1;
        // Every tap adds a fresh TouchToSkip to fsGO and sets it to send OnFullScreenTouch back to
        // this object.
        tSkip = fsGO.AddComponent ("TouchToSkip") as TouchToSkip;
        tSkip.targetListener = this.gameObject;
        tSkip.targetMessage = "OnFullScreenTouch";

        PlaySoundById(UISound.CHANGE_SELECTION_SOUND);

        LockAllButton ();
    }

    private void OnThumb2 ()
    {
        fsGO.active = true;
        fsGO.guiTexture.texture = image2;
        tSkip = fsGO.AddComponent ("TouchToSkip") as TouchToSkip;
        tSkip.targetListener = this.gameObject;
        tSkip.targetMessage = "OnFullScreenTouch";

        PlaySoundById(UISound.CHANGE_SELECTION_SOUND);

        LockAllButton ();
    }

    private void OnThumb3 ()
    {
        fsGO.active = true;
        fsGO.guiTexture.texture = image3;
        tSkip = fsGO.AddComponent ("TouchToSkip") as TouchToSkip;
        tSkip.targetListener = this.gameObject;
        tSkip.targetMessage = "OnFullScreenTouch";

        PlaySoundById(UISound.CHANGE_SELECTION_SOUND);

        LockAllButton ();
    }

    private void OnThumb4 ()
    {
        fsGO.active = true;
        fsGO.guiTexture.texture = image4;
        tSkip = fsGO.AddComponent ("TouchToSkip") as TouchToSkip;
        tSkip.targetListener = this.gameObject;
        tSkip.targetMessage = "OnFullScreenTouch";

        PlaySoundById(UISound.CHANGE_SELECTION_SOUND);

        LockAllButton ();
    }

    private void OnFullScreenTouch ()
    {
        fsGO.active = false;

        PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
       
        // The 1.5 s delay keeps the thumbnails on layer 2 for a moment after the photo closes.
        Invoke ("UnlockAllButton", 1.5f);
    }

    /// <summary>
    /// Matches any GUITexture whose object name contains "thumb", case-sensitive. Layer 2 is
    /// Unity's built-in Ignore Raycast layer.
    /// </summary>
    private void LockAllButton ()
    {
        Object[] guiTextures = FindObjectsOfType (typeof(GUITexture));

        foreach (GUITexture gt in guiTextures) {

            print (gt.gameObject.name);

            if (gt.gameObject.name.IndexOf ("thumb") > -1) {
                gt.gameObject.layer = 2;
            }
        }
    }

    /// <summary>
    /// Puts matching thumbnails on layer 17, whatever layer they had before LockAllButton ran.
    /// </summary>
    private void UnlockAllButton ()
    {
        Object[] guiTextures = FindObjectsOfType (typeof(GUITexture));

        foreach (GUITexture gt in guiTextures) {
            
            if (gt.gameObject.name.IndexOf ("thumb") > -1) {
                gt.gameObject.layer = 17;
            }
        }
    }
}
