/*
 * Plays through the main menu's side screens: options, tutorial, purchase, bonus photos, partners,
 * congratulations and the background slideshow. Each test checks what was stored in preferences
 * and what the screen shows. The options screen keeps a snapshot from when it was opened, or from
 * the last career erase. Cancel answered yes restores that snapshot, and that order of taps is
 * what several tests depend on.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {
	static GameRun AtOptions() {
		GameRun run = GameRun.AtMainMenu();
		run.Do("tap Options", "wait 3");
		return run;
	}

	[Fact]
	public void OptionsStoreEachSettingAndLightItsButton() {
		GameRun run = AtOptions();
		// On a fresh career the normal difficulty is the lit one.
		Assert.Contains("texture diff_normal_OFF: Images/option_menu/diff_normal_ON", run.Show());
		Assert.Contains("texture backGround: Images/option_menu/game_option/game_background", run.Show());
		// Tapping an unlit button stores its setting. The trailing number on a slider tap is the
		// knob position from 0 to 1.
		run.Do("tap diff_hard_OFF", "tap camera_low_OFF", "tap throttle_OFF", "tap options_settings_stabilizer_OFF", "tap slider_knob_steering 0.9");
		// Hard stores 2, low camera 0, the throttle button 1 and the stabilizer 0.
		Assert.Equal(2, GameRun.Int(CONST.KEY_DIFFICULTY_LEVEL));
		Assert.Equal(0, GameRun.Int(CONST.KEY_CAMERA_LEVEL));
		Assert.Equal(1, GameRun.Int(CONST.KEY_GAS_SOURCE));
		Assert.Equal(0, GameRun.Int(CONST.KEY_CAMERA_STABILIZER_STATE));
		// Sliders store ten times the knob position, so 0.9 becomes 9.
		Assert.Equal(9f, GameRun.Float(CONST.KEY_STEERING_SENSITIVITY));
		Assert.Contains("texture diff_hard_OFF: Images/option_menu/diff_hard_ON", run.Show());
		Assert.Contains("texture diff_normal_OFF: Images/option_menu/diff_normal_OFF", run.Show());

		run.Do("tap events_OFF");
		// Events stores board type 2 and also opens an explanatory pop-up, which has to be closed
		// before the next tap.
		Assert.Equal(2, GameRun.Int(CONST.KEY_LEADER_BOARD_TYPE));
		Assert.Contains(run.Show(), l => l.StartsWith("sprite text popup_body: This option is only for"));
		run.Do("tap popup_close");

		// The audio tab swaps the panels and the background.
		run.Do("tap nav_audio_OFF", "tap disabled_OFF", "tap slider_knob_sfx 0.2", "tap slider_knob_music 0.98");
		Assert.Contains("texture backGround: Images/option_menu/audio_option/audio_background", run.Show());
		// The game tab's difficulty buttons are not shown while the audio tab is open.
		Assert.DoesNotContain(run.Show(), l => l.StartsWith("texture diff_hard_OFF"));
		Assert.Equal(0, GameRun.Int(CONST.KEY_CROWD_SOUND_STATE));
		Assert.Equal(2f, GameRun.Float(CONST.KEY_SFX_VOLUME_LEVEL));
		// A knob at 0.98 stores 10, so ten times the position is rounded rather than cut off. The
		// 0.2 above stored 2.
		Assert.Equal(10f, GameRun.Float(CONST.KEY_MUSIC_VOLUME_LEVEL));
		// The stored 2 becomes a volume of 0.2 again when a button sound plays.
		Assert.Contains("[sound] Audio/UI/change_selection_sound at volume 0.2", run.Do("tap enabled_OFF"));
	}

	[Fact]
	public void TheMusicLibraryIsAskedAndAnEmptyOneKeepsTheGameMusic() {
		// The run's user has a home of their own, with no music in it.
		string home = System.Environment.GetEnvironmentVariable("HOME"), config = System.Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
		string emptyHome = Directory.CreateTempSubdirectory().FullName;
		System.Environment.SetEnvironmentVariable("HOME", emptyHome);
		// With XDG_CONFIG_HOME unset, configuration lookups that follow that convention fall back
		// under HOME, which is the empty directory here.
		System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
		try {
			GameRun run = AtOptions();
			run.Do("tap nav_audio_OFF", "tap btn_your_library_OFF");
			// Choosing the library stores 1 at once, before the music picker has answered.
			Assert.Equal(1, GameRun.Int(CONST.KEY_MUSIC_LIBRARY_USE));
			Assert.Contains("[music picker] no music in the library", run.Do("wait 1"));
			// An empty library stores 0 again and turns the button back off, so the game's own
			// music stays.
			Assert.Equal(0, GameRun.Int(CONST.KEY_MUSIC_LIBRARY_USE));
			Assert.Contains("texture btn_your_library_OFF: Images/option_menu/btn_your_library_OFF", run.Show());
		} finally {
			System.Environment.SetEnvironmentVariable("HOME", home);
			System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
			Directory.Delete(emptyHome, true);
		}
	}

	[Fact]
	public void CancelAnsweredYesPutsBackTheSettingsOfTheVisit() {
		GameRun run = AtOptions();
		run.Do("tap diff_easy_OFF", "tap local_OFF", "tap nav_audio_OFF", "tap slider_knob_music 0");
		// Answering no leaves every change in place and stays on options.
		run.Do("tap Cancel", "tap popup_no");
		Assert.Equal(0, GameRun.Int(CONST.KEY_DIFFICULTY_LEVEL));
		Assert.Equal("options", run.Scene);
		run.Do("tap Cancel", "tap popup_yes", "wait 3");
		Assert.Equal(1, GameRun.Int(CONST.KEY_DIFFICULTY_LEVEL));
		Assert.Equal(1, GameRun.Int(CONST.KEY_LEADER_BOARD_TYPE));
		// Yes brings back the values from when options was opened: difficulty 1, board type 1 and
		// music 7, even though they were changed during the visit.
		Assert.Equal(7f, GameRun.Float(CONST.KEY_MUSIC_VOLUME_LEVEL));
		Assert.Equal("mainMenu", run.Scene);
	}

	[Fact]
	public void EraseCareerAnsweredYesRestoresTheFreshCareer() {
		GameRun run = AtOptions();
		UnlockManager.GetInstance().UnlockItem(UnlockKey.Unlock_Car2, 1);
		run.Do("tap diff_hard_OFF", "tap EraseCareer", "tap popup_no");
		Assert.Equal(2, GameRun.Int(CONST.KEY_DIFFICULTY_LEVEL));
		// Answering no to the erase changes nothing, so the unlock made above survives.
		Assert.False(UnlockManager.GetInstance().IsLocked(UnlockKey.Unlock_Car2, 1));
		run.Do("tap EraseCareer", "tap popup_yes");
		// Yes resets the difficulty to 1 and locks the car again.
		Assert.Equal(1, GameRun.Int(CONST.KEY_DIFFICULTY_LEVEL));
		Assert.True(UnlockManager.GetInstance().IsLocked(UnlockKey.Unlock_Car2, 1));
		Assert.Contains("texture diff_normal_OFF: Images/option_menu/diff_normal_ON", run.Show());
		// The reset is the new snapshot that Cancel returns to.
		run.Do("tap diff_easy_OFF", "tap Cancel", "tap popup_yes");
		// Easy is dropped on Cancel, which shows that the erase replaced the snapshot Cancel
		// restores.
		Assert.Equal(1, GameRun.Int(CONST.KEY_DIFFICULTY_LEVEL));
	}

	[Fact]
	public void TheTutorialShowsItsPagesThenReturnsToTheScreenThatOpenedIt() {
		GameRun run = AtOptions();
		run.Do("tap HowToPlay", "wait 3");
		Assert.Equal("tutorial_page", run.Scene);
		// Each touch moves on one page. The first touch shows page 2 and the fifth shows page 6.
		for (int page = 2; page <= 6; page++) {
			run.Do("touch");
			Assert.Contains("texture canvas: Images/tutorial/howtoplay_page0" + page, run.Show());
		}
		// A touch after the last page leaves the tutorial for options, the screen that opened it.
		run.Do("touch", "wait 3");
		Assert.Equal("options", run.Scene);

		run = GameRun.AtMainMenu();
		// Opened from the Drift tutorial offer, six touches go through the pages and then on to
		// car selection.
		run.Do("tap Drift", "wait 3", "tap popup_yes", "wait 3", "touch", "touch", "touch", "touch", "touch", "touch", "wait 3");
		Assert.Equal("car_selection", run.Scene);
	}

	[Fact]
	public void BuyNowPurchasesAndLearnMoreShowsTheFeatures() {
		// On an iPad the screens load their images from the ipad folders.
		GameRun run = GameRun.AtMainMenu(iPhoneGeneration.iPad1Gen);
		run.Do("load buy_now", "wait 1.5");
		Assert.Contains("texture bg: Images/buy_now/ipad/buynow_background", run.Show());
		Assert.Contains("[open url] http://phobos.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=YOUR_APP_ID&mt=8", run.Do("tap Purchase"));
		run.Do("tap Features", "wait 3");
		Assert.Equal("learn_more", run.Scene);
		Assert.Contains("texture canvas: Images/buy_now/ipad/features_page01", run.Show());
		// Two touches move from page 1 to page 3, and one more leaves for the main menu.
		run.Do("touch", "touch");
		Assert.Contains("texture canvas: Images/buy_now/ipad/features_page03", run.Show());
		run.Do("touch", "wait 3");
		Assert.Equal("mainMenu", run.Scene);
	}

	[Fact]
	public void ABonusPhotoHoldsTheThumbnailsUntilATouchClosesIt() {
		GameRun run = GameRun.AtMainMenu();
		run.Do("tap Bonus", "wait 3", "tap thumb_3");
		Assert.Contains("texture full_screen: Images/bonus_photos/image03", run.Show());
		// The other thumbnails stay on layer 2 while the photo is open.
		Assert.Equal(2, GameObject.Find("thumb_1").layer);
		// A touch on a held thumbnail only closes the photo.
		run.Do("tap thumb_1");
		Assert.DoesNotContain(run.Show(), l => l.StartsWith("texture full_screen"));
		run.Do("wait 1.3");
		Assert.Equal(2, GameObject.Find("thumb_4").layer);
		run.Do("wait 0.3");
		// The thumbnails are still held at 1.3 s after the close and back on layer 17 by 1.6 s.
		Assert.Equal(17, GameObject.Find("thumb_4").layer);
		run.Do("tap Partners", "wait 3");
		Assert.Equal("bonus_partner", run.Scene);
	}

	[Fact]
	public void APartnerLinkOpensOnlyWhenTheAnswerIsYes() {
		GameRun run = GameRun.AtMainMenu();
		run.Do("tap Bonus", "wait 3", "tap Partners", "wait 3");
		// A link opens only after yes, so no must produce no open-url line.
		Assert.DoesNotContain(run.Do("tap RoyalPurple", "tap popup_no"), l => l.StartsWith("[open url]"));
		Assert.Contains("[open url] market://search?q=ratrod", run.Do("tap ViewsOurGame", "tap popup_yes"));
		run.Do("tap Back", "wait 3");
		Assert.Equal("bonus_screen", run.Scene);
	}

	[Fact]
	public void CongratsMarksItselfShownForTheDifficulty() {
		GameRun run = GameRun.AtMainMenu();
		run.Do("load congrats_page", "wait 1");
		// Loading the page stores 2 under the congrats key for difficulty 1.
		Assert.Equal(2, GameRun.Int(CONST.KEY_SHOW_CONGRATS + "1"));
		run.Do("tap Leaderboard", "wait 3");
		Assert.Equal("leader_board", run.Scene);
	}

	[Fact]
	public void TheSlideshowFadesThroughItsImagesAndWrapsRound() {
		GameRun run = GameRun.AtMainMenu();
		// Two canvases take turns, so every 2 s the newly faded-in image is on the other canvas.
		CrossFading fading = Object.FindObjectOfType(typeof(CrossFading)) as CrossFading;
		string[] seen = new string[5];
		for (int i = 0; i < seen.Length; i++) {
			run.Do("wait 2");
			seen[i] = (i % 2 == 0 ? fading.imageCanvus1 : fading.imageCanvus2).texture.path;
		}
		// After the 12 s spent reaching the menu the slideshow stands at image 03. It then runs to
		// 05 and wraps round to 01.
		Assert.Equal(new[] { "Images/main_menu/background_03", "Images/main_menu/background_04", "Images/main_menu/background_05", "Images/main_menu/background_01", "Images/main_menu/background_02" }, seen);
	}
}
