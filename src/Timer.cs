using UnityEngine;

/// <summary>
/// The race clock, on the HUD's timer text. It counts down from CONST.RACE_TIME while started and
/// tells the GameController once when the time is up. A timer never set never runs out.
/// </summary>
public class Timer : MonoBehaviour {
	private float timeLeft = 0f;
	private bool isSet = false;
	private bool isRunning = false;
	private bool timeUpSent = false;
	private SpriteText timerText;

	void Awake() {
		timerText = GetComponent<SpriteText>();
	}

	public void resetTime() {
		timeLeft = CONST.RACE_TIME;
		isSet = true;
		isRunning = true;
		timeUpSent = false;
		ShowTime();
	}

	public void doUpdate() {
		if(!isSet || !isRunning) {
			return;
		}
		timeLeft -= Time.deltaTime;
		if(timeLeft <= 0) {
			timeLeft = 0;
			isRunning = false;
		}
		ShowTime();
		if(timeLeft == 0 && !timeUpSent) {
			timeUpSent = true;
			GameController.GetInstance().SendMessage("OnGameEnd", new GameEvent(GameEvent.GAME_TIME_UP));
		}
	}

	public void stopTime() {
		isRunning = false;
	}

	public void startTime() {
		isRunning = true;
	}

	public float getTime() {
		return timeLeft;
	}

	public void cleanupTimer() {
		timerText.Text = string.Empty;
	}

	private void ShowTime() {
		timerText.Text = GameUtil.getFormattedTime(timeLeft);
	}
}
