// Stand-in for the device's music picker, the native part that the game asks through PlayerPrefs
// flags: "_pick_music" 1 opens it, and it answers in "_using_picker_music" whether the person
// picked music (1) or not (0). It picks from this machine's music folder, which is empty here.
using System;
using System.IO;
using UnityEngine;

public class MusicPicker : MonoBehaviour {
	void Awake() {
		DontDestroyOnLoad(gameObject);
	}

	void Update() {
		if(PlayerPrefs.GetInt("_pick_music", 0) == 1) {
			PlayerPrefs.SetInt("_pick_music", 0);
			string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
			bool picked = folder != "" && Directory.Exists(folder) && Directory.GetFiles(folder).Length > 0;
			print("[music picker] " + (picked ? "music picked" : "no music in the library"));
			PlayerPrefs.SetInt("_using_picker_music", picked ? 1 : 0);
		}
		if(PlayerPrefs.GetInt("_stop_musicplayer", 0) == 1) {
			PlayerPrefs.SetInt("_stop_musicplayer", 0);
		}
	}
}
