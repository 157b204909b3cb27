using UnityEngine;

/// <summary>
/// Plays the menu sounds; lives through every scene like the music controller.
/// </summary>
public class UISoundController : MonoBehaviour {
	private const string ASSETS_PATH = "Audio/UI/";

	private static UISoundController instance;

	void Awake() {
		if(instance == null) {
			this.gameObject.AddComponent("AudioSource");
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		} else {
			Destroy(this.gameObject);
		}
	}

	public static UISoundController GetInstance() {
		return instance;
	}

	public void PlaySoundById(UISound id) {
		AudioClip clip = Resources.Load(ASSETS_PATH + id.ToString().ToLower(), typeof(AudioClip)) as AudioClip;
		// The stored level is on a 0 to 10 scale, as for the music.
		audio.volume = PlayerPrefs.GetFloat(CONST.KEY_SFX_VOLUME_LEVEL, 8) * 0.1f;
		audio.clip = clip;
		audio.Play();
	}
}
