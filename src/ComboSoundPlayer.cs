/*
 * Plays a crowd sound clip at the saved SFX volume when the object starts, then destroys its own
 * object after twice the clip's length.
 */
using UnityEngine;

public class ComboSoundPlayer : MonoBehaviour
{
	private string ASSET_PATH = "Audio/InGame/ingame_crowd0";
	
	private void Start() {
		Random.seed = (int)Time.time;
		// Integer Random.Range excludes its upper bound, so rand is always 1.
		int rand = Random.Range(1, 2);
		AudioClip c = Resources.Load(ASSET_PATH + rand, typeof(AudioClip)) as AudioClip;
		audio.clip = c;
		audio.Play();
		audio.volume = PlayerPrefs.GetFloat(CONST.KEY_SFX_VOLUME_LEVEL, 8) * 0.1f;
		print("Playing: " + ASSET_PATH + rand);
		Invoke("DestroyMe", c.length * 2);
	}
	
	private void DestroyMe() {
		Destroy(gameObject);
	}
}
