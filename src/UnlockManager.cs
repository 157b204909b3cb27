/*
 * Keeps career, settings and unlock state in PlayerPrefs through a scene-persistent singleton.
 * Awake keeps the first instance, resets the unlocked-track value, and either clears the install
 * flag or flags the tutorial after a version change. Start then counts the run, rebuilds a default
 * career whenever the install flag reads 0, and unlocks everything when the cheat constant is 1.
 * Each unlock is an int key built from the UnlockKey name plus a difficulty digit, with 1 meaning
 * open and 0 or missing meaning locked.
 */
using UnityEngine;

public class UnlockManager : MonoBehaviour {
	/// <summary>
	/// Set by the first Awake; GetInstance returns null before that.
	/// </summary>
	static UnlockManager instance = null;

	// GAMEOBJECT AWAKE FUNCTION
	void Awake() {
		// Singleton guard: the first instance survives scene loads and any later copy destroys
		// itself and does nothing more.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		} else {
			Destroy(this.gameObject);
			return;
		}
		
		// Reset on every launch, before any other startup step.
		PlayerPrefs.SetInt(CONST.KEY_UNLOCKED_TRACK, 0);

		// Clearing the install flag here makes Start run SyncForFreshCareer on a fresh-install
		// build. An update keeps the career and offers the tutorial again.
		if(CONST.FRESH_INSTALL == 1)
		{
			PlayerPrefs.SetInt(CONST.KEY_APP_INSTALL, 0);
		}
		else if(IsUpdateVersion())
		{
			PlayerPrefs.SetInt(CONST.KEY_SHOW_TUTORIAL, 1);
		}
	}

	public static UnlockManager GetInstance() {
		return instance;
	}

	// GAMEOBJECT START FUNCTION
	void Start() {	
		// Only the kept singleton does the startup bookkeeping.
		if (instance != this) return;
		//UPDATE APP USE REVIEW COUNTER BY 1
		int run_value = (PlayerPrefs.GetInt(CONST.KEY_APP_RUN_COUNT, 0));
		PlayerPrefs.SetInt(CONST.KEY_APP_RUN_COUNT, run_value + 1); 
		CONST.APP_RUN_COUNT = run_value + 1;	// UPDATE CURRENT COUNT
		
		//RESET ON APP PAUSED BOOL
		PlayerPrefs.SetInt(CONST.KEY_MUSIC_LIBRARY_USE, 0);
		
		//CHECK IF APP IS INSTALLED
		int new_install = PlayerPrefs.GetInt(CONST.KEY_APP_INSTALL, 0);
			// Zero means either that no install was ever recorded or that Awake just cleared the
			// flag on a fresh-install build.
			if(new_install == 0) {
				SyncForFreshCareer();
			}

        // If SyncForFreshCareer just ran with the cheat on, this is the second UnlockAll of the
        // launch.
        if (CONST.CHEAT_VALUE == 1)
        {
            UnlockAll();
        }
	}

	bool IsUpdateVersion()
	{
		// Both strings need at least two dot-separated integer parts, or the indexing or int.Parse
		// below throws.
		string oldV = PlayerPrefs.GetString(CONST.KEY_APP_VERSION, CONST.DEFAULT_VERSION);
		string[] oldNumbers = oldV.Split('.');
		int oldMajor = int.Parse(oldNumbers[0]);
		int oldMinor = int.Parse(oldNumbers[1]);		

		string[] newNumbers = CONST.APP_VERSION.Split('.');
		int newMajor = int.Parse(newNumbers[0]);
		int newMinor = int.Parse(newNumbers[1]);			

		print ("Old Version: " + oldV + " New Version: " + CONST.APP_VERSION);		
		// Any one test is enough: stored default, a higher current major, or a higher current
		// minor. For example, stored 1.2 with current 1.3 returns true and stores 1.3, so the next
		// launch returns false.
		if(oldV == CONST.DEFAULT_VERSION || newMajor > oldMajor || newMinor > oldMinor )
		{
			print ("Old Version: " + oldV + " New Version: " + CONST.APP_VERSION);
			PlayerPrefs.SetString(CONST.KEY_APP_VERSION, CONST.APP_VERSION);		
			return true;
		}
		return false;
	}


	void UnlockAll()
	{

			// Each call goes through UnlockItem, so with the wifi pref at 1 nothing is opened and
			// each call only zeroes the unlocked-track value.
			UnlockItem(UnlockKey.Unlock_Car2, 0);UnlockItem(UnlockKey.Unlock_Car3,0);UnlockItem(UnlockKey.Unlock_Car4,0);
			UnlockItem(UnlockKey.Unlock_Car5, 0);UnlockItem(UnlockKey.Unlock_Car6,0);UnlockItem(UnlockKey.Unlock_Car7,0);
			UnlockItem(UnlockKey.Unlock_Car8, 0);UnlockItem(UnlockKey.Unlock_Car9,0);UnlockItem(UnlockKey.Unlock_Car10,0);
			UnlockItem(UnlockKey.Unlock_Car11, 0);
			
			UnlockItem(UnlockKey.Unlock_Track2, 0);UnlockItem(UnlockKey.Unlock_Track3,0);UnlockItem(UnlockKey.Unlock_Track4,0);
			UnlockItem(UnlockKey.Unlock_Track5, 0);UnlockItem(UnlockKey.Unlock_Track6,0);UnlockItem(UnlockKey.Unlock_Track7,0);UnlockItem(UnlockKey.Unlock_Track8,0);
			
			UnlockItem(UnlockKey.Unlock_Car1, 0);UnlockItem(UnlockKey.Unlock_Track1, 0);

			
			
			// Same cars 1–11 and tracks 1–8, for difficulty 1, then difficulty 2 below.
			UnlockItem(UnlockKey.Unlock_Car2, 1);UnlockItem(UnlockKey.Unlock_Car3,1);UnlockItem(UnlockKey.Unlock_Car4,1);
			UnlockItem(UnlockKey.Unlock_Car5, 1);UnlockItem(UnlockKey.Unlock_Car6,1);UnlockItem(UnlockKey.Unlock_Car7,1);
			UnlockItem(UnlockKey.Unlock_Car8, 1);UnlockItem(UnlockKey.Unlock_Car9,1);UnlockItem(UnlockKey.Unlock_Car10,1);
			UnlockItem(UnlockKey.Unlock_Car11, 1);

			UnlockItem(UnlockKey.Unlock_Track2, 1);UnlockItem(UnlockKey.Unlock_Track3,1);UnlockItem(UnlockKey.Unlock_Track4,1);
			UnlockItem(UnlockKey.Unlock_Track5, 1);UnlockItem(UnlockKey.Unlock_Track6,1);UnlockItem(UnlockKey.Unlock_Track7,1);UnlockItem(UnlockKey.Unlock_Track8,1);

			UnlockItem(UnlockKey.Unlock_Car1, 1);UnlockItem(UnlockKey.Unlock_Track1, 1);



			UnlockItem(UnlockKey.Unlock_Car2, 2);UnlockItem(UnlockKey.Unlock_Car3,2);UnlockItem(UnlockKey.Unlock_Car4,2);
			UnlockItem(UnlockKey.Unlock_Car5, 2);UnlockItem(UnlockKey.Unlock_Car6,2);UnlockItem(UnlockKey.Unlock_Car7,2);
			UnlockItem(UnlockKey.Unlock_Car8, 2);UnlockItem(UnlockKey.Unlock_Car9,2);UnlockItem(UnlockKey.Unlock_Car10,2);
			UnlockItem(UnlockKey.Unlock_Car11, 2);

			UnlockItem(UnlockKey.Unlock_Track2, 2);UnlockItem(UnlockKey.Unlock_Track3,2);UnlockItem(UnlockKey.Unlock_Track4,2);
			UnlockItem(UnlockKey.Unlock_Track5, 2);UnlockItem(UnlockKey.Unlock_Track6,2);UnlockItem(UnlockKey.Unlock_Track7,2);UnlockItem(UnlockKey.Unlock_Track8,2);

			UnlockItem(UnlockKey.Unlock_Car1, 2);UnlockItem(UnlockKey.Unlock_Track1, 2);
			// END OF UNLOCK ITEMS



			PlayerPrefs.SetInt(CONST.TRACK1+ "_1", 1);
			// Together with the TRACK1 line above, sets each track's "_1" key directly, bypassing
			// the wifi check.
			PlayerPrefs.SetInt(CONST.TRACK2 + "_1", 1);
			PlayerPrefs.SetInt(CONST.TRACK3 + "_1",  1);
			PlayerPrefs.SetInt(CONST.TRACK4 + "_1",  1);
			PlayerPrefs.SetInt(CONST.TRACK5 + "_1",  1);
			PlayerPrefs.SetInt(CONST.TRACK6  + "_1", 1);
			PlayerPrefs.SetInt(CONST.TRACK7 + "_1",  1);
			PlayerPrefs.SetInt(CONST.TRACK8  + "_1", 1);


			// The install flag goes back to 0 and the version back to the default. The next Start
			// therefore resets the career, and the next Awake reports an update unless
			// FRESH_INSTALL is 1. With the cheat on, every launch resets and then reunlocks.
			PlayerPrefs.SetInt(CONST.KEY_APP_INSTALL, 0);
			PlayerPrefs.SetString(CONST.KEY_APP_VERSION, CONST.DEFAULT_VERSION);

	}


	// SET DEFAULT SETTINGS ON FRESH INSTALL
	void SyncForFreshCareer() {

		//SET APP IS INSTALLED
        PlayerPrefs.SetInt(CONST.KEY_APP_INSTALL, 1);
		//COUNTERS
		PlayerPrefs.SetInt(CONST.KEY_CAMERA_LEVEL, 1);
		// The install flag written just above stops Start from calling this again, unless
		// UnlockAll or Awake clears it.
		PlayerPrefs.SetInt(CONST.KEY_DIFFICULTY_LEVEL, 1);
		PlayerPrefs.SetInt(CONST.KEY_MUSIC_LIBRARY_USE, 0);
		PlayerPrefs.SetInt(CONST.KEY_LEADER_BOARD_TYPE, 0);
		PlayerPrefs.SetInt(CONST.KEY_GAS_SOURCE, 0);
		PlayerPrefs.SetInt(CONST.KEY_CROWD_SOUND_STATE, 1);
		PlayerPrefs.SetInt(CONST.KEY_CAMERA_STABILIZER_STATE, 1);
		//VALUES
		PlayerPrefs.SetFloat(CONST.KEY_SFX_VOLUME_LEVEL, 4f);
		PlayerPrefs.SetFloat(CONST.KEY_MUSIC_VOLUME_LEVEL, 7f);	
		PlayerPrefs.SetFloat(CONST.KEY_STEERING_SENSITIVITY, 5f);
		PlayerPrefs.SetString(CONST.KEY_TRACK_NAME, CONST.DEFAULT_TRACK);
		
		//SHOW TUTORIAL SCREEN
		PlayerPrefs.SetInt(CONST.KEY_SHOW_TUTORIAL, 1);
		
		//RESET LIFE TIME GAIN
		PlayerPrefs.SetFloat(CONST.KEY_CAREER_TOTAL, 0);
		
		//COLORS
		PlayerPrefs.SetInt(CONST.KEY_LAST_SELECTED_CAR, 0);
		// Colour keys are reset for suffixes 0 to 5 only.
		PlayerPrefs.SetInt(CONST.KEY_LAST_SELECTED_COLOR + "0", 0);
		PlayerPrefs.SetInt(CONST.KEY_LAST_SELECTED_COLOR + "1", 0);
		PlayerPrefs.SetInt(CONST.KEY_LAST_SELECTED_COLOR + "2", 0);
		PlayerPrefs.SetInt(CONST.KEY_LAST_SELECTED_COLOR + "3", 0);
		PlayerPrefs.SetInt(CONST.KEY_LAST_SELECTED_COLOR + "4", 0);
		PlayerPrefs.SetInt(CONST.KEY_LAST_SELECTED_COLOR + "5", 0);
		
		//LAPS


		PlayerPrefs.SetInt(CONST.TRACK1 + "0_1", 0);
		// Lap keys are a track constant, a difficulty digit 0–2 and "_1". The TRACK1 line above
		// and these lines cover difficulty 0.
		PlayerPrefs.SetInt(CONST.TRACK2 + "0_1", 0);
		PlayerPrefs.SetInt(CONST.TRACK3 + "0_1",  0);
		PlayerPrefs.SetInt(CONST.TRACK4 + "0_1",  0);
		PlayerPrefs.SetInt(CONST.TRACK5 + "0_1",  0);
		PlayerPrefs.SetInt(CONST.TRACK6  + "0_1", 0);
		PlayerPrefs.SetInt(CONST.TRACK7 + "0_1",  0);
		PlayerPrefs.SetInt(CONST.TRACK8  + "0_1", 0);
		
		PlayerPrefs.SetInt(CONST.TRACK1 + "1_1", 0);
		PlayerPrefs.SetInt(CONST.TRACK2 + "1_1",  0);
		PlayerPrefs.SetInt(CONST.TRACK3 + "1_1", 0);
		PlayerPrefs.SetInt(CONST.TRACK4 + "1_1",  0);
		PlayerPrefs.SetInt(CONST.TRACK5 + "1_1",  0);
		PlayerPrefs.SetInt(CONST.TRACK6  + "1_1", 0);
		PlayerPrefs.SetInt(CONST.TRACK7 + "1_1",  0);
		PlayerPrefs.SetInt(CONST.TRACK8  + "1_1", 0);
		
		PlayerPrefs.SetInt(CONST.TRACK1 + "2_1", 0);
		PlayerPrefs.SetInt(CONST.TRACK2 + "2_1",  0);
		PlayerPrefs.SetInt(CONST.TRACK3 + "2_1", 0);
		PlayerPrefs.SetInt(CONST.TRACK4 + "2_1",  0);
		PlayerPrefs.SetInt(CONST.TRACK5 + "2_1",  0);
		PlayerPrefs.SetInt(CONST.TRACK6  + "2_1", 0);
		PlayerPrefs.SetInt(CONST.TRACK7 + "2_1",  0);
		PlayerPrefs.SetInt(CONST.TRACK8  + "2_1", 0);
		
		// The same value Awake and UnlockItem zero.
		PlayerPrefs.SetInt(CONST.KEY_UNLOCKED_TRACK, 0);
		PlayerPrefs.SetInt(CONST.KEY_LAST_SELECTED_TRACK, 0);
		
		
		
		// RESET ALL UNLOCK ITEMS

			LockItem(UnlockKey.Unlock_Car2, 0);LockItem(UnlockKey.Unlock_Car3,0);LockItem(UnlockKey.Unlock_Car4,0);
			// Cars 2–11 and tracks 2–8 are locked at difficulty 0. LockItem has no wifi check, so
			// this always applies.
			LockItem(UnlockKey.Unlock_Car5, 0);LockItem(UnlockKey.Unlock_Car6,0);LockItem(UnlockKey.Unlock_Car7,0);
			LockItem(UnlockKey.Unlock_Car8, 0);LockItem(UnlockKey.Unlock_Car9,0);LockItem(UnlockKey.Unlock_Car10,0);
			LockItem(UnlockKey.Unlock_Car11, 0);
			
			LockItem(UnlockKey.Unlock_Track2, 0);LockItem(UnlockKey.Unlock_Track3,0);LockItem(UnlockKey.Unlock_Track4,0);
			LockItem(UnlockKey.Unlock_Track5, 0);LockItem(UnlockKey.Unlock_Track6,0);LockItem(UnlockKey.Unlock_Track7,0);LockItem(UnlockKey.Unlock_Track8,0);
			
			// Written directly, not through UnlockItem, so the starter car and track open even
			// while the "wifi" pref is 1.
			PlayerPrefs.SetInt(UnlockKey.Unlock_Car1 + "0", 1);PlayerPrefs.SetInt(UnlockKey.Unlock_Track1 + "0", 1);

			
			
			LockItem(UnlockKey.Unlock_Car2, 1);LockItem(UnlockKey.Unlock_Car3,1);LockItem(UnlockKey.Unlock_Car4,1);
			LockItem(UnlockKey.Unlock_Car5, 1);LockItem(UnlockKey.Unlock_Car6,1);LockItem(UnlockKey.Unlock_Car7,1);
			LockItem(UnlockKey.Unlock_Car8, 1);LockItem(UnlockKey.Unlock_Car9,1);LockItem(UnlockKey.Unlock_Car10,1);
			LockItem(UnlockKey.Unlock_Car11, 1);

			LockItem(UnlockKey.Unlock_Track2, 1);LockItem(UnlockKey.Unlock_Track3,1);LockItem(UnlockKey.Unlock_Track4,1);
			LockItem(UnlockKey.Unlock_Track5, 1);LockItem(UnlockKey.Unlock_Track6,1);LockItem(UnlockKey.Unlock_Track7,1);LockItem(UnlockKey.Unlock_Track8,1);

			// Enum plus string concatenates the enum name, giving the same key format UnlockItem
			// writes.
			PlayerPrefs.SetInt(UnlockKey.Unlock_Car1 + "1", 1);PlayerPrefs.SetInt(UnlockKey.Unlock_Track1 + "1", 1);



			LockItem(UnlockKey.Unlock_Car2, 2);LockItem(UnlockKey.Unlock_Car3,2);LockItem(UnlockKey.Unlock_Car4,2);
			LockItem(UnlockKey.Unlock_Car5, 2);LockItem(UnlockKey.Unlock_Car6,2);LockItem(UnlockKey.Unlock_Car7,2);
			LockItem(UnlockKey.Unlock_Car8, 2);LockItem(UnlockKey.Unlock_Car9,2);LockItem(UnlockKey.Unlock_Car10,2);
			LockItem(UnlockKey.Unlock_Car11, 2);

			LockItem(UnlockKey.Unlock_Track2, 2);LockItem(UnlockKey.Unlock_Track3,2);LockItem(UnlockKey.Unlock_Track4,2);
			LockItem(UnlockKey.Unlock_Track5, 2);LockItem(UnlockKey.Unlock_Track6,2);LockItem(UnlockKey.Unlock_Track7,2);LockItem(UnlockKey.Unlock_Track8,2);

			PlayerPrefs.SetInt(UnlockKey.Unlock_Car1 + "2", 1);PlayerPrefs.SetInt(UnlockKey.Unlock_Track1 + "2", 1);
			// END OF UNLOCK ITEMS

            if (CONST.CHEAT_VALUE == 1)
            {
                // The cheat unlock runs after the locks, so it overrides them unless the wifi pref
                // blocks UnlockItem.
                UnlockAll();
            }

		
	}
	

	//Unlock For Non-InApp Purchase Stuff
	public void UnlockItem(UnlockKey itemKey, int diffLevel) {

		
		//Check if wifi is on, if on restrict progression
		int hasConnection = PlayerPrefs.GetInt ("wifi", 0);
		// A 1 blocks every unlock through this method, including UnlockAll's; it also zeroes the
		// unlocked-track value each time.
		if(hasConnection == 1)
		{

			PlayerPrefs.SetInt(CONST.KEY_UNLOCKED_TRACK, 0);	// RESTRICT PROGRESSION
			return;	// FORCE STOP FOR INTERNET CONNECTION CHEAT HANDLING

		}
		
		// The key is the enum name followed by the difficulty, e.g. Unlock_Car3 at difficulty 2
		// becomes "Unlock_Car32"; 1 marks it open.
		PlayerPrefs.SetInt( itemKey.ToString()+diffLevel.ToString(), 1);
	}
	public void LockItem(UnlockKey itemKey, int diffLevel) {
		// Writes 0 for the same key format.
		PlayerPrefs.SetInt(itemKey.ToString() + diffLevel.ToString(), 0);
	}
	public bool IsLocked(UnlockKey itemKey, int diffLevel) {

		// A key never written reads as 0, so unknown items count as locked.
		int unlock = PlayerPrefs.GetInt(itemKey.ToString() + diffLevel.ToString(), 0);
		if(unlock == 0) return true;
		return false;
	}


	//UNLOCK MGR - STRING TO KEY CONVERTOR

	public UnlockKey NameToKey(string str ) {
		// Exact, case-sensitive match on enum names; any other string, including null, yields
		// Unlock_None.
		if( str ==  UnlockKey.Unlock_Car1.ToString()) return UnlockKey.Unlock_Car1;
		else if( str ==  UnlockKey.Unlock_Car2.ToString()) return UnlockKey.Unlock_Car2;
		else if( str ==  UnlockKey.Unlock_Car3.ToString()) return UnlockKey.Unlock_Car3;
		else if( str ==  UnlockKey.Unlock_Car4.ToString()) return UnlockKey.Unlock_Car4;
		else if( str ==  UnlockKey.Unlock_Car5.ToString()) return UnlockKey.Unlock_Car5;
		else if( str ==  UnlockKey.Unlock_Car6.ToString()) return UnlockKey.Unlock_Car6;
		else if( str ==  UnlockKey.Unlock_Car7.ToString()) return UnlockKey.Unlock_Car7;
		else if( str ==  UnlockKey.Unlock_Car8.ToString()) return UnlockKey.Unlock_Car8;
		else if( str ==  UnlockKey.Unlock_Car9.ToString()) return UnlockKey.Unlock_Car9;
		else if( str ==  UnlockKey.Unlock_Car10.ToString()) return UnlockKey.Unlock_Car10;
		else if( str ==  UnlockKey.Unlock_Car11.ToString()) return UnlockKey.Unlock_Car11;
		
		else if( str ==  UnlockKey.Unlock_Track1.ToString()) return UnlockKey.Unlock_Track1;
		else if( str ==  UnlockKey.Unlock_Track2.ToString()) return UnlockKey.Unlock_Track2;
		else if( str ==  UnlockKey.Unlock_Track3.ToString()) return UnlockKey.Unlock_Track3;
		else if( str ==  UnlockKey.Unlock_Track4.ToString()) return UnlockKey.Unlock_Track4;
		else if( str ==  UnlockKey.Unlock_Track5.ToString()) return UnlockKey.Unlock_Track5;
		else if( str ==  UnlockKey.Unlock_Track6.ToString()) return UnlockKey.Unlock_Track6;
		else if( str ==  UnlockKey.Unlock_Track7.ToString()) return UnlockKey.Unlock_Track7;
		else if( str ==  UnlockKey.Unlock_Track8.ToString()) return UnlockKey.Unlock_Track8;
		
		else return UnlockKey.Unlock_None;
	}
	

}
