// The engine's part that Unity's editor would hold: the game's scenes and prefabs, built as objects
// with the scripts, the parts that the scripts look up by name or hold in public fields, and a button
// for each handler a person presses. Positions and sizes are in the 480 x 320 design.
using System;
using UnityEngine;

/// <summary>
/// Register maps scene names to builder methods and prefab paths to functions that return the root
/// object they build; the builders themselves only create objects, attach components and fill the
/// scripts' public fields.
/// </summary>
public static class Scenes {
	/// <summary>
	/// GamePlayer loads this name right after calling Register, so it must stay mapped here.
	/// </summary>
	public const string FIRST_SCENE = "logos_copyright";
	/// <summary>
	/// Used twice: for the car-selection meshes (name plus _mesh) and for the in-game car prefabs
	/// under Prefabs/InGame/.
	/// </summary>
	public static readonly string[] CarNames = { "silvia", "pontiacgto", "impreza", "supra", "skyline", "mustang", "350z" };

	/// <summary>
	/// Scenes and prefabs are only reachable through these tables, so this must run before any
	/// level or prefab is loaded.
	/// </summary>
	public static void Register() {
		Engine.Scenes[FIRST_SCENE] = LogosCopyright;
		Engine.Scenes[CONST.DUMMY_SCENE] = () => Add<DummyLoader>(new GameObject("DummyLoader"));
		Engine.Scenes[CONST.MAIN_MENU] = MainMenu;
		Engine.Scenes[CONST.CAR_SELECTION] = CarSelection;
		Engine.Scenes[CONST.TRACK_SELECTION] = TrackSelection;
		Engine.Scenes[CONST.OPTIONS] = Options;
		Engine.Scenes[CONST.TUTORIAL] = () => Canvas<TutorialController>("Images/tutorial/howtoplay_page01");
		Engine.Scenes[CONST.LEARN_MORE] = () => Canvas<LearnMoreController>("Images/buy_now/features_page01");
		Engine.Scenes["buy_now"] = BuyNow;
		Engine.Scenes[CONST.BONUS] = Bonus;
		Engine.Scenes[CONST.BONUS_PARTNER] = BonusPartner;
		Engine.Scenes[CONST.CONGRATS_PAGE] = Congrats;
		Engine.Scenes[CONST.RACE_RESULT] = RaceResults;
		Engine.Scenes[CONST.LEADER_BOARD] = LeaderBoard;
		for (int i = 1; i <= 5; i++) {
			string track = "track_" + i;
			// track is declared inside the loop so that each lambda keeps its own name; capturing
			// i instead would give every track the value after the loop ends, track_6.
			Engine.Scenes[track] = () => Track(track);
		}

		Engine.Prefabs["Prefabs/UI/loadingScreenManager"] = () => {
			// A full-screen texture with no image at z 0, carrying the loadingScreenManager
			// script.
			GameObject go = Texture("loadingScreenManager", null, new Rect(0, 0, 480, 320), 0).gameObject;
			Add<loadingScreenManager>(go);
			return go;
		};
		Engine.Prefabs["Prefabs/UI/BlackFade"] = () => Texture("BlackFade", null, new Rect(0, 0, 480, 320), 0).gameObject;
		Engine.Prefabs["Prefabs/UI/BottomFiller"] = () => Texture("BottomFiller", null, new Rect(0, 0, 480, 40), 0).gameObject;
		Engine.Prefabs["Prefabs/UI/RollingSoundPref"] = () => {
			GameObject go = new GameObject("RollingSoundPref");
			// Playback starts as soon as the prefab is built.
			Sound(go, "Audio/UI/rolling_sound").Play();
			return go;
		};
		Engine.Prefabs["Prefabs/UI/CinematicUI"] = () => {
			// At z 5, between the buttons at z 1 and the fades at z 10.
			GameObject go = Texture("CinematicUI", null, new Rect(0, 0, 480, 320), 5).gameObject;
			Add<CinematicUI>(go);
			return go;
		};
		// z 10 is the highest z of any texture built here.
		Engine.Prefabs["Prefabs/UI/FadeIn"] = () => Texture("FadeIn", null, new Rect(0, 0, 480, 320), 10).gameObject;
		Engine.Prefabs["Prefabs/UI/FadeOut"] = () => Texture("FadeOut", null, new Rect(0, 0, 480, 320), 10).gameObject;
		foreach (string car in CarNames) {
			string name = car;
			// Each lambda builds the car named in its own iteration.
			Engine.Prefabs["Prefabs/InGame/" + name] = () => Car(name);
		}
	}

	// ---- building blocks ----

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	static GameObject Child(string name, GameObject parent) {
		GameObject go = new GameObject(name);
		// A null parent leaves the object at the root.
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// The as cast yields null when the loaded object is not a Texture2D.
	/// </summary>
	static Texture2D Image(string path) { return Resources.Load(path, typeof(Texture)) as Texture2D; }

	/// <summary>
	/// Adds an AudioSource with the clip but does not play it; RollingSoundPref calls Play, the
	/// intro does not.
	/// </summary>
	static AudioSource Sound(GameObject go, string path) {
		AudioSource source = Add<AudioSource>(go);
		source.clip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
		return source;
	}

	/// <summary>
	/// z goes into the transform's position; a null image leaves the texture empty, which
	/// GamePlayer.Show prints as (none).
	/// </summary>
	static GUITexture Texture(string name, string image, Rect inset, float z, GameObject parent = null) {
		GameObject go = Child(name, parent);
		go.transform.position = new Vector3(0, 0, z);
		GUITexture tex = Add<GUITexture>(go);
		tex.pixelInset = inset;
		if (image != null) tex.texture = Image(image);
		return tex;
	}

	/// <summary>
	/// GUILayer is the Unity camera component that draws GUITexture and GUIText elements, so each
	/// scene with GUI textures needs this camera.
	/// </summary>
	static void MainCamera() {
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		Add<GUILayer>(cam);
	}

	// A button in the row at the foot of the screen (slot 0, 1, ...), on the buttons' layer 17.
	static UITextureButton Button(string name, GameObject target, string message, int slot, GameObject parent = null) {
		// Slot 3 gives x = 5 + 3 * 68 = 209; each 64-wide button leaves a 4-unit gap, and slot 6
		// spans x 413 to 477, inside the 480 width.
		return Button(name, target, message, new Rect(5 + slot * 68, 5, 64, 40), parent);
	}

	static UITextureButton Button(string name, GameObject target, string message, Rect inset, GameObject parent = null) {
		// Buttons are textures at z 1.
		GUITexture tex = Texture(name, null, inset, 1, parent);
		tex.gameObject.layer = 17;
		UITextureButton button = Add<UITextureButton>(tex.gameObject);
		button.target = target;
		button.message = message;
		return button;
	}

	/// <summary>
	/// A SpriteText on a new child; with a null parent it becomes a root object.
	/// </summary>
	static SpriteText Text(string name, GameObject parent) { return Add<SpriteText>(Child(name, parent)); }

	/// <summary>
	/// A bare Renderer on a new child, with no material set here.
	/// </summary>
	static Renderer Mesh(string name, GameObject parent = null) { return Add<Renderer>(Child(name, parent)); }

	/// <summary>
	/// Each scene built through it gets a Main Camera first; the controller's object is named after
	/// its type, e.g. MainMenuController.
	/// </summary>
	static T Controller<T>() where T : Component {
		MainCamera();
		return Add<T>(new GameObject(typeof(T).Name));
	}

	// ---- scenes ----

	static void LogosCopyright() {
		// This scene has no controller, so it makes its camera directly.
		MainCamera();
		GameObject intro = Texture("logosCopyrightVideo", "Images/Extra/RR_intro_480", new Rect(0, 0, 480, 320), 0).gameObject;
		Sound(intro, "Audio/Intro/intro_logo");
		logosCopyrightVideo video = Add<logosCopyrightVideo>(intro);
		// The logo is a separate texture at z 1 over the intro image, handed to the video script
		// through its public field.
		video.ratRodLogo = Texture("logo", "Images/Extra/logo", new Rect(140, 110, 200, 100), 1).gameObject;

		// The objects that live through every scene.
		Add<UnlockManager>(new GameObject("UnlockManager"));
		// These four objects and the PopUpManager below are created only in this builder.
		Add<UIMusicController>(new GameObject("UIMusicController"));
		Add<UISoundController>(new GameObject("UISoundController"));
		Add<MusicPicker>(new GameObject("MusicPicker"));

		GameObject popUp = new GameObject("PopUpManager");
		PopUpManager manager = Add<PopUpManager>(popUp);
		UIStateToggleBtn title = Add<UIStateToggleBtn>(Child("popup_title", popUp));
		// The title's states are PopUpTitleId's names in declaration order.
		title.states = Enum.GetNames(typeof(PopUpTitleId));
		// The manager gets each part through a public field instead of finding it by name.
		manager.titleGO = title.gameObject;
		manager.bodyTextGO = Text("popup_body", popUp).gameObject;
		manager.yesBtnGO = Add<UIButton>(Child("popup_yes", popUp)).gameObject;
		manager.noBtnGO = Add<UIButton>(Child("popup_no", popUp)).gameObject;
		manager.closeBtnGO = Add<UIButton>(Child("popup_close", popUp)).gameObject;
		manager.yesNoDivGO = Add<SimpleSprite>(Child("popup_divider", popUp)).gameObject;
		manager.lockedGO = Add<SimpleSprite>(Child("locked", popUp)).gameObject;
		manager.overlayGO = Add<UIButton>(Child("popup_overlay", popUp)).gameObject;
	}

	static void MainMenu() {
		GameObject menu = Controller<MainMenuController>().gameObject;
		// The controller's object also carries CrossFading, which gets two full-screen canvases at
		// z 0 and the path pieces for its images.
		CrossFading fading = Add<CrossFading>(menu);
		fading.imageCanvus1 = Texture("background_1", null, new Rect(0, 0, 480, 320), 0);
		fading.imageCanvus2 = Texture("background_2", null, new Rect(0, 0, 480, 320), 0);
		fading.imagePathPrefix = "Images/main_menu/";
		fading.imageNamePrefix = "background_0";
		string[] buttons = { "Drift", "Practice", "Options", "Bonus", "Leaderboard", "Exit" };
		// Each message is On plus the button name, except Leaderboard, whose handler is
		// OnLeaderBoard; e.g. Drift sends OnDrift from slot 0 and Exit sends OnExit from slot 5.
		for (int i = 0; i < buttons.Length; i++) Button(buttons[i], menu, "On" + (buttons[i] == "Leaderboard" ? "LeaderBoard" : buttons[i]), i);
	}

	static void CarSelection() {
		GameObject ctrl = Controller<CarSelectionController>().gameObject;
		foreach (string mesh in new[] { "walls_mesh", "props_0001_mesh", "road_mesh", "fencing_mesh" }) Mesh(mesh);
		GameObject platform = Mesh("platform_mesh").gameObject;
		// Each car mesh is a child of platform_mesh, so transforming the platform carries every
		// car with it.
		foreach (string car in CarNames) Mesh(car + "_mesh", platform);
		GameObject markerParent = Mesh("camera_marker_base").gameObject;
		Child("camera_marker", markerParent);
		Texture("car_specs", null, new Rect(300, 200, 170, 110), 1);
		Button("Back", ctrl, "OnBack", 0);
		Button("ChangeCarLeft", ctrl, "OnChangeCarLeft", 1);
		Button("ChangeColor", ctrl, "OnChangeColor", 2);
		Button("ChangeCarRight", ctrl, "OnChangeCarRight", 3);
		// Continue takes slot 6, the right end of the row, leaving slots 4 and 5 empty.
		Button("Continue", ctrl, "OnContinue", 6);
	}

	static void TrackSelection() {
		TrackSelectionController ctrl = Controller<TrackSelectionController>();
		GameObject go = ctrl.gameObject;
		Texture("bg", null, new Rect(0, 0, 480, 320), 0);
		GameObject textRoot = new GameObject("textRoot");
		GameObject cups = Child("driftmode_text", textRoot);
		ctrl.goldenCupText = Text("golden_cup_text", cups);
		ctrl.silverCupText = Text("silver_cup_text", cups);
		ctrl.bronzeCupText = Text("bronze_cup_text", cups);
		// The hierarchy is textRoot, then driftmode_text, then the three cup texts; the controller
		// gets the root's transform and each text.
		ctrl.textRoot = textRoot.transform;
		// The arrows sit at the left and right edges: x 5 to 45 and x 435 to 475.
		ctrl.leftArrow = Button("ChangeTrackLeft", go, "OnChangeTrackLeft", new Rect(5, 230, 40, 40));
		ctrl.rightArrow = Button("ChangeTrackRight", go, "OnChangeTrackRight", new Rect(435, 230, 40, 40));
		Button("Back", go, "OnBack", 0);
		Button("BestScore", go, "OnBestScore", 3);
		// The handler is OnRaceStart, not OnStartRace.
		Button("StartRace", go, "OnRaceStart", 6);
	}

	static void Options() {
		GameObject ctrl = Controller<OptionMenuController>().gameObject;
		Texture("backGround", null, new Rect(0, 0, 480, 320), 0);
		GameObject game = new GameObject("game_settings");
		GameObject audio = new GameObject("audio_settings");
		string[,] toggles = {
			{ "diff_easy_OFF", "OnDiffEasyToggle" }, { "diff_normal_OFF", "OnDiffNormalToggle" }, { "diff_hard_OFF", "OnDiffHardToggle" },
			{ "camera_low_OFF", "OnCameraLowToggle" }, { "camera_normal_OFF", "OnCameraNormalToggle" }, { "camera_high_OFF", "OnCameraHighToggle" },
			{ "online_OFF", "OnOnlineToggle" }, { "local_OFF", "OnLocalToggle" }, { "events_OFF", "OnEvetnToggle" },
			{ "padel_OFF", "OnPadleToggle" }, { "throttle_OFF", "OnThrottleBarToggle" }, { "options_settings_stabilizer_OFF", "OnStabilizerToggle" },
			{ "btn_your_library_OFF", "OnMusicLibToggle" }, { "enabled_OFF", "OnCrowdEnabledToggle" }, { "disabled_OFF", "OnCrowdDisabledToggle" },
			{ "nav_settings_OFF", "OnGameSettingsToggle" }, { "nav_audio_OFF", "OnAudioSettingsToggle" } };
		// The table order matters: indices pick both the panel and the grid cell below.
		for (int i = 0; i < toggles.GetLength(0); i++) {
			// Rows 0 to 11 go under game_settings, 12 to 14 under audio_settings, and the two
			// tabs, 15 and 16, stay at the root, outside both panels.
			GameObject panel = i < 12 ? game : i < 15 ? audio : null;
			// For i = 4: x = 10 + 1 * 70 = 80, y = 270 - (4 / 3) * 40 = 230; for i = 13, 13 % 12 =
			// 1 so the audio toggles restart at y 270; tab 16 lands at x 80, y 290.
			Rect inset = i < 15 ? new Rect(10 + (i % 3) * 70, 270 - (i % 12 / 3) * 40, 60, 30) : new Rect(10 + (i - 15) * 70, 290, 60, 25);
			GUITexture tex = Texture(toggles[i, 0], null, inset, 1, panel);
			tex.gameObject.layer = 17;
			UIToggleButton toggle = Add<UIToggleButton>(tex.gameObject);
			// Drops the four-character _OFF suffix, e.g. diff_easy_OFF gives
			// Images/option_menu/diff_easy, then appends _ON and _OFF for the two images.
			string image = "Images/option_menu/" + toggles[i, 0].Substring(0, toggles[i, 0].Length - 4);
			toggle.activeImage = Image(image + "_ON");
			toggle.inactiveImage = Image(image + "_OFF");
			toggle.target = ctrl;
			toggle.message = toggles[i, 1];
			// The game tab is the one open on entry.
			if (toggles[i, 0] == "nav_settings_OFF") toggle.state = ButtonToggleState.ToggleActive;
		}
		string[,] sliders = { { "slider_knob_steering", "OnSensetivitySlider" }, { "slider_knob_music", "OnMusicSlider" }, { "slider_knob_sfx", "OnSfxSlider" } };
		for (int i = 0; i < 3; i++) {
			// The steering slider is on the game panel at y 230; music at y 190 and sfx at y 150
			// are on the audio panel.
			GUITexture tex = Texture(sliders[i, 0], null, new Rect(250, 230 - i * 40, 200, 30), 1, i == 0 ? game : audio);
			tex.gameObject.layer = 17;
			UISlider slider = Add<UISlider>(tex.gameObject);
			slider.target = ctrl;
			slider.message = sliders[i, 1];
		}
		Button("Cancel", ctrl, "OnCancel", 0);
		Button("EraseCareer", ctrl, "OnEraseCareer", 2);
		Button("HowToPlay", ctrl, "OnHowToPlay", 4);
		Button("Continue", ctrl, "OnContinue", 6);
	}

	// The tutorial and learn more: one full-screen page that a touch turns.
	static void Canvas<T>(string firstPage) where T : UIController {
		T ctrl = Controller<T>();
		// One full-screen button at z 1 sends OnTouch to the controller; its touched image is the
		// same page as its normal image.
		UITextureButton canvas = Button("canvas", ctrl.gameObject, "OnTouch", new Rect(0, 0, 480, 320));
		canvas.normalImage = Image(firstPage);
		canvas.touchedImage = canvas.normalImage;
		// Register calls this with only these two types; the else branch takes the controller as
		// LearnMoreController.
		if (ctrl is TutorialController) (ctrl as TutorialController).canvBtn = canvas;
		else (ctrl as LearnMoreController).canvBtn = canvas;
	}

	static void BuyNow() {
		BuyNowController ctrl = Controller<BuyNowController>();
		// The background is also kept in the controller's field.
		ctrl.bg = Texture("bg", "Images/buy_now/buynow_background", new Rect(0, 0, 480, 320), 0);
		Button("Back", ctrl.gameObject, "OnBack", 0);
		Button("Features", ctrl.gameObject, "OnFeatures", 3);
		Button("Purchase", ctrl.gameObject, "OnPurchase", 6);
	}

	static void Bonus() {
		BonusController ctrl = Controller<BonusController>();
		for (int i = 1; i <= 4; i++) {
			// Thumbnails run at x 20, 135, 250 and 365; the path adds a 0 before i, giving thumb01
			// to thumb04.
			Button("thumb_" + i, ctrl.gameObject, "OnThumb" + i, new Rect(20 + (i - 1) * 115, 120, 100, 80)).normalImage = Image("Images/bonus_photos/thumb0" + i);
		}
		// The full-screen view is at z 5, with no image set here.
		ctrl.fsGO = Texture("full_screen", null, new Rect(0, 0, 480, 320), 5).gameObject;
		Button("Back", ctrl.gameObject, "OnBack", 0);
		Button("Partners", ctrl.gameObject, "OnViewPartners", 6);
	}

	static void BonusPartner() {
		GameObject ctrl = Controller<BonusPartnerController>().gameObject;
		string[] links = { "DMCC", "OnderGround", "GoodFight", "Abomination", "Conditions", "RoyalPurple", "ViewsOurGame" };
		// i % 4 picks the column and i / 4 the row: the first four links at y 220, the last three
		// at y 140, e.g. i = 5 gives x 135, y 140.
		for (int i = 0; i < links.Length; i++) Button(links[i], ctrl, "On" + links[i], new Rect(20 + (i % 4) * 115, 220 - (i / 4) * 80, 100, 60));
		Button("Back", ctrl, "OnBack", 0);
	}

	static void Congrats() {
		GameObject ctrl = Controller<CongratsController>().gameObject;
		Button("Back", ctrl, "OnBack", 0);
		Button("Leaderboard", ctrl, "OnLeaderBoard", 6);
	}

	static void RaceResults() {
		RaceResultsController ctrl = Controller<RaceResultsController>();
		GameObject go = ctrl.gameObject;
		Texture("bg", null, new Rect(0, 0, 480, 320), 0);
		Texture("track_name", null, new Rect(140, 270, 200, 40), 1);
		GameObject drift = new GameObject("drift_result_text");
		// Drift and practice result texts are grouped under separate roots.
		foreach (string t in new[] { "score_text", "time_left_text", "race_total_text", "current_total_text", "golden_cup_text", "silver_cup_text", "bronze_cup_text" }) Text(t, drift);
		GameObject practice = new GameObject("practice_result_text");
		foreach (string t in new[] { "combo_text", "time_text", "top_speed_text" }) Text(t, practice);
		// The popup root holds the name and score texts and the Edit and Submit buttons, all given
		// to the controller.
		ctrl.leaderBoardPopUp = new GameObject("leaderboard_popup");
		ctrl.leaderBoardName = Text("leaderboard_name", ctrl.leaderBoardPopUp);
		ctrl.leaderBoardScore = Text("leaderboard_score", ctrl.leaderBoardPopUp);
		ctrl.editBTN = Add<UIButton>(Child("Edit", ctrl.leaderBoardPopUp));
		ctrl.submitBTN = Add<UIButton>(Child("Submit", ctrl.leaderBoardPopUp));
		// These handler names end in ButtonTouch, unlike the other scenes' On names.
		Button("Back", go, "OnBackButtonTouch", 0);
		Button("Leaderboard", go, "OnLeaderBoardButtonTouch", 3);
		Button("Continue", go, "OnContinueButtonTouch", 6);
	}

	static void LeaderBoard() {
		LeaderBoardController ctrl = Controller<LeaderBoardController>();
		// The board text is a child of the controller's own object.
		ctrl.boardText = Text("board_text", ctrl.gameObject);
		Button("Back", ctrl.gameObject, "OnBack", 0);
	}

	// ---- the race ----

	// The loop that a car with the gas held and a steady tilt of 0.5 drives round: it starts at the
	// origin heading north and circles clockwise round LOOP_CENTRE.
	static readonly Vector3 LOOP_CENTRE = new Vector3(31, 0, 9);
	const float LOOP_RADIUS = 26.5f;

	/// <summary>
	/// Angles increase clockwise seen from above with +z as north: 0 gives (4.5, 0, 9), 90 gives
	/// (31, 0, 35.5), 180 gives (57.5, 0, 9) and 270 gives (31, 0, -17.5).
	/// </summary>
	static Vector3 OnLoop(float degrees, float radius) {
		float a = degrees * Mathf.Deg2Rad;
		return LOOP_CENTRE + new Vector3(-radius * (float)Math.Cos(a), 0, radius * (float)Math.Sin(a));
	}

	static void Track(string name) {
		MainCamera();
		// Each named object holds a child called renderer with the Renderer, so the mesh names sit
		// on the parents.
		foreach (string mesh in new[] { "alpha_0001_mesh", "buildings_0001_mesh", "props_0001_mesh", "terrain_0001_mesh" }) Mesh("renderer", new GameObject(mesh));

		// All markers are children of a root named after the track, e.g. track_3.
		GameObject markers = new GameObject(name);
		Child("start", markers);
		for (int i = 1; i <= 4; i++) {
			// Spawn points sit at 45, 135, 225 and 315 degrees, halfway between checkpoints at 90,
			// 180, 270 and 360; 360 lands on the 0 point, (4.5, 0, 9).
			Child("spawnpoint_" + i, markers).transform.position = OnLoop(i * 90 - 45, LOOP_RADIUS);
			GameObject cp = Child("checkpoint_" + i, markers);
			cp.transform.position = OnLoop(i * 90, LOOP_RADIUS);
			Add<CheckPoint>(cp);
			GameObject intro = Child("intropoint_" + i, markers);
			// Intro points lie at twice the radius, 10 units up, and the next line turns each to
			// look at the centre.
			intro.transform.position = OnLoop(i * 90, LOOP_RADIUS * 2) + new Vector3(0, 10, 0);
			intro.transform.rotation = Quaternion.LookRotation(LOOP_CENTRE - intro.transform.position);
			// Replay points lie at 1.5 times the radius, 3 units up, at the spawn points' angles.
			Child("replaypoint_" + i, markers).transform.position = OnLoop(i * 90 - 45, LOOP_RADIUS * 1.5f) + new Vector3(0, 3, 0);
			// Lap points share the checkpoints' positions but carry no CheckPoint.
			Child("lappoint_" + i, markers).transform.position = OnLoop(i * 90, LOOP_RADIUS);
		}

		GameObject ctrlGo = new GameObject("GameController");
		GameController ctrl = Add<GameController>(ctrlGo);
		// lap_start gets no position here; only lap_middle is placed, at 180 degrees on the far
		// side, (57.5, 0, 9).
		ctrl.lapGo = Child("lap_start", markers);
		ctrl.midLapGo = Child("lap_middle", markers);
		ctrl.midLapGo.transform.position = OnLoop(180, LOOP_RADIUS);

		GameObject hudGo = new GameObject("HUD");
		HUDController hud = Add<HUDController>(hudGo);
		hud.TimerText = Text("timer_text", hudGo);
		hud.scoreText = Text("score_text", hudGo);
		hud.comboText = Text("combo_text", hudGo);
		hud.messageText = Text("message_text", hudGo);
		// The buttons are children of the HUD, so HUDController's Hide broadcasts reach them.
		hud.pauseButton = Add<UIButton>(Child("Pause", hudGo));
		hud.resumeButton = Add<UIButton>(Child("Resume", hudGo));
		hud.quitButton = Add<UIButton>(Child("Quit", hudGo));
		GameObject sprite = Child("default_sprite", hudGo);
		Add<Renderer>(sprite);
		hud.DefaultSpriteUI = Add<SimpleSprite>(sprite);
		// ReplayUI is a root object, outside the HUD's broadcasts, so HUDController.Start sets it
		// inactive directly.
		hud.ReplayUI = Text("replay_ui", null).gameObject;
		// The replay text is set once at build time.
		hud.ReplayUI.GetComponent<SpriteText>().Text = HUDMessages.Replay;
	}

	static GameObject Car(string name) {
		GameObject car = new GameObject(name);
		Mesh(name + "_rig", car);
		GameObject node = Child("camera_node", car);
		// The car's camera node is tagged cameraNode and placed 3 up and 8 behind in the car's
		// local space, so it moves with the car.
		node.tag = "cameraNode";
		node.transform.localPosition = new Vector3(0, 3, -8);
		return car;
	}
}
