/*
 * Congratulations screen: Start stores 2 under KEY_SHOW_CONGRATS for the current difficulty, and
 * the buttons lead to the main menu or the leaderboard.
 */
using UnityEngine;

public class CongratsController : UIController
{
    public override void Awake ()
    {
        base.Awake ();

        GameUtil.AdjustGUITexture (FindObjectsOfType (typeof(GUITexture)));
    }

    public override void Start ()
    {
        base.Start ();
        Invoke ("HideLoadingScreen", 1f);

        int diffLevel = PlayerPrefs.GetInt (CONST.KEY_DIFFICULTY_LEVEL, 0);

        // The key is the constant followed by the level number, e.g. the constant plus "1" for
        // difficulty 1.
        PlayerPrefs.SetInt (CONST.KEY_SHOW_CONGRATS + diffLevel, 2);

    }

    public void OnBack ()
    {
        PlaySoundById(UISound.SELECT_SOUND);
        StartCoroutine (LoadLevelByName (CONST.MAIN_MENU));
    }

    public void OnLeaderBoard ()
    {
        PlaySoundById(UISound.SELECT_SOUND);
        StartCoroutine (LoadLevelByName (CONST.LEADER_BOARD));
    }
}
