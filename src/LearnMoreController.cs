/*
 * Shows a three-page feature slideshow on a full-screen texture button. Each touch moves to the
 * next page and swaps the button's images. A touch on the last page returns to the main menu.
 * Images load from Resources, from an iPad subfolder on iPad.
 */
using UnityEngine;

public class LearnMoreController : UIController {

	private const string ASSETS_PATH = "Images/buy_now/";
    public UITextureButton canvBtn;

    private int index = 1;
    private string namePreFix = "features_page0";
    private string addOnPath = string.Empty;

	public override void Awake () {
		base.Awake();
		GameUtil.AdjustGUITexture(FindObjectsOfType(typeof(GUITexture)));
        // Normal IPAD and IPHONE UI adjustment
		if (CONST.IS_IPAD) {
            addOnPath = "ipad/";
			canvBtn.guiTexture.pixelInset = new Rect(0, 0, 1024, 768);	// for full screen canvas
            ChangeImage();
		}
	}

	public override void Start () {
		base.Start();
		Invoke("HideLoadingScreen", 1);
	}

	private void OnTouch() {
        index++;
        // Index starts at 1, so the third touch makes it 4 and leaves the slideshow.
        if (index > 3) {
                PlaySoundById(UISound.SELECT_SOUND);
                StartCoroutine(LoadLevelByName(CONST.MAIN_MENU));
        }
        else {
                ChangeImage();
                PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
        }
	}

    private void ChangeImage() {
        // The same texture serves both states, so touching the button does not change how it
        // looks.
        Texture tx = LoadTexture(namePreFix + index.ToString());
        canvBtn.normalImage = tx as Texture2D;
        canvBtn.touchedImage = tx as Texture2D;
    }


	private Texture LoadTexture(string fileName) {
        // For example, page 2 on iPad gives "Images/buy_now/ipad/features_page02".
        string path = ASSETS_PATH + addOnPath + fileName;
        print(path);
        Texture btnTexture = Resources.Load(path, typeof(Texture)) as Texture;
        return btnTexture;
	}
}
