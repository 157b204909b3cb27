/*
 * Keeps one music player alive across scenes: the first instance adds an AudioSource and persists,
 * and later copies destroy themselves. PlayMusic loads a looping clip by name from Resources and
 * skips a request that matches the previous one. Volume is a PlayerPrefs value multiplied by 0.1.
 */
using UnityEngine;

public class UIMusicController : MonoBehaviour {

    public static string INTRO_LOOP = "intro_loop";
    public static string TRACK = "track";

	private static UIMusicController instance;
    public int lastSongIndex = CONST.MUSIC_TRACK_01;

    private string lastPlayedSong=string.Empty;
	// Use this for initialization
	void Awake ()
	{
		if(instance == null)
		{
			this.gameObject.AddComponent("AudioSource");
			instance = this;
			DontDestroyOnLoad(this.gameObject);
			
		}
		else
		{
			Destroy(this.gameObject);		
		}
		
		// This runs for every instance, including duplicates that are being destroyed.
		CONST.InitScreenResolutionsVariables();
	}
	
	public static UIMusicController GetInstance(){
	
		return instance;
	}


    public void PlayMusic(string trackName)
    {
        // The check uses the requested name before any suffix, so repeated "track" requests keep
        // the current song.
        if (lastPlayedSong!=trackName)
        {
            lastPlayedSong = trackName;

            //For stack tracks play track other than last track played
            if (trackName == TRACK) {

                int index;
                // The track only alternates between 01 and 03: after 01 it plays 03, and otherwise
                // it plays 01.
                if (lastSongIndex == CONST.MUSIC_TRACK_01)
                {
                    index = CONST.MUSIC_TRACK_03;
                    trackName += "03";
                }
                else {
                    index = CONST.MUSIC_TRACK_01;
                    trackName += "01";
                }
                lastSongIndex = index;

            }

            

            AudioClip clip = (AudioClip)Resources.Load("Audio/Music/" + trackName, typeof(AudioClip));
            // Stored volume is scaled by 0.1, so the default 8 gives 0.8.
            audio.volume = PlayerPrefs.GetFloat(CONST.KEY_MUSIC_VOLUME_LEVEL, 8) * 0.1f;
            audio.loop = true;
            audio.clip = clip;
            audio.Play();
        }
        
    }

    public void SetVolume()
    {

        audio.volume = PlayerPrefs.GetFloat(CONST.KEY_MUSIC_VOLUME_LEVEL, 8) * 0.1f;
    }
	
	/// <summary>
	/// Stopping leaves lastPlayedSong set, so a later PlayMusic call with the same name does not
	/// restart playback.
	/// </summary>
	public void StopAudio(){
		if(audio.isPlaying){
			audio.Stop();
		}
	}
}
