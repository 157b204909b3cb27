/*
 * Shows the race HUD from GameController's state. Update copies score and combo only while the
 * race runs or is paused; CountDown steps through CountDown3 to CountDown0 a second apart, then
 * sends OnGameStart to GameController. The pause, resume and quit buttons send pause, resume and
 * end events to GameController, and OnGameResume and OnGameEnd, when received, reset which buttons
 * show. Start needs every public field assigned and GameController's instance to exist.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The race HUD: timer, score, running combo, messages (countdown, time up, finish) and the pause,
/// resume and quit buttons. One instance, in the track scene.
/// </summary>
public class HUDController : MonoBehaviour {
	private static HUDController instance = null;

	public SpriteText TimerText;
	public SpriteText scoreText;
	public SpriteText comboText;
	public SpriteText messageText;
	public UIButton pauseButton;
	public UIButton resumeButton;
	public UIButton quitButton;
	public GameObject ReplayUI;
	public SimpleSprite DefaultSpriteUI;

	void Awake() {
		// The last HUD to wake becomes the one GetInstance returns.
		instance = this;
	}

	public static HUDController GetInstance() {
		return instance;
	}

	void Start() {
		// The buttons call back by method name, so renaming a handler breaks its button.
		pauseButton.scriptWithMethodToInvoke = this;
		pauseButton.methodToInvoke = "OnPauseButton";
		resumeButton.scriptWithMethodToInvoke = this;
		resumeButton.methodToInvoke = "OnResumeButton";
		quitButton.scriptWithMethodToInvoke = this;
		quitButton.methodToInvoke = "OnQuitButton";
		ReplayUI.active = false;
		HideAll();
	}

	void Update() {
		GameController game = GameController.GetInstance();
		if(game.GameCurrentState != GameState.GameRunning && game.GameCurrentState != GameState.GamePaused) {
			return;
		}
		scoreText.Text = game.TotalScore.ToString();
		// The combo is truncated to an int; e.g. 0.8 gives 0, which blanks the text.
		int combo = (int)game.GetPlayer().CurrentCombo;
		comboText.Text = (combo > 0) ? HUDMessages.Combo + " " + combo : string.Empty;
	}

	public void ShowHUD() {
		gameObject.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		resumeButton.Hide(true);
		quitButton.Hide(true);
		messageText.Text = string.Empty;
		comboText.Text = string.Empty;
		scoreText.Text = "0";
	}

	public void HideAll() {
		gameObject.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
	}

	public void StartCountDown() {
		StartCoroutine(CountDown());
	}

	private IEnumerator CountDown() {
		messageText.Text = HUDMessages.CountDown3;
		yield return new WaitForSeconds(1);
		messageText.Text = HUDMessages.CountDown2;
		yield return new WaitForSeconds(1);
		messageText.Text = HUDMessages.CountDown1;
		yield return new WaitForSeconds(1);
		messageText.Text = HUDMessages.CountDown0;
		// The start is sent after the third second, while CountDown0 is still shown.
		GameController.GetInstance().SendMessage("OnGameStart", new GameEvent(GameEvent.START_GAME));
		yield return new WaitForSeconds(1);
		// The text is cleared only if nothing replaced CountDown0 during the last second.
		if(messageText.Text == HUDMessages.CountDown0) {
			messageText.Text = string.Empty;
		}
	}

	public void ShowTimeUpMessage() {
		messageText.Text = HUDMessages.TimesUp;
	}

	public void ShowGameFinished() {
		messageText.Text = HUDMessages.RaceFinished;
		scoreText.Text = GameController.GetInstance().TotalScore.ToString();
		comboText.Text = string.Empty;
	}

	private void OnPauseButton() {
		// Pause is ignored unless the race is running, e.g. during the countdown.
		if(GameController.GetInstance().GameCurrentState != GameState.GameRunning) {
			return;
		}
		GameController.GetInstance().SendMessage("OnGamePause", new GameEvent(GameEvent.PAUSE_GAME));
		pauseButton.Hide(true);
		resumeButton.Hide(false);
		quitButton.Hide(false);
	}

	private void OnResumeButton() {
		GameController.GetInstance().SendMessage("OnGameResume", new GameEvent(GameEvent.RESUME_GAME));
	}

	// Leaves the paused race unfinished, through the race's end.
	private void OnQuitButton() {
		resumeButton.Hide(true);
		quitButton.Hide(true);
		GameController.GetInstance().SendMessage("OnGameEnd", new GameEvent(GameEvent.GAME_LOST));
	}

	void OnGameResume(RREvent evt) {
		resumeButton.Hide(true);
		quitButton.Hide(true);
		pauseButton.Hide(false);
	}

	void OnGameEnd(RREvent evt) {
		pauseButton.Hide(true);
		resumeButton.Hide(true);
		quitButton.Hide(true);
		comboText.Text = string.Empty;
	}
}
