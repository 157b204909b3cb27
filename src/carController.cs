using UnityEngine;

/// <summary>
/// The player's car. It drives only while the race runs: the gas from a held touch, the steering
/// from the tilt. Holding a slide within the drift zone (speed, angle, time) scores drift points,
/// which gather into a combo that goes to the score once the car has not drifted for COMBO_DELAY.
/// </summary>
public class carController : MonoBehaviour {
	// Distance in metres at which the car counts as passing a lap marker.
	private const float LAP_MARKER_RADIUS = 12f;

	public float MySpeed = 0f;
	public float Steer = 0f;
	public float bestCombo = 0f;
	public int topSpeed = 0;

	private bool racing = false;
	private float heading;
	private float driftAngle;
	private float zoneTime;
	private float noDriftTime;
	private float combo;
	private int laps;
	private bool midLapPassed;
	private AudioSource engineSound;

	void Start() {
		heading = transform.eulerAngles.y;
		engineSound = gameObject.AddComponent("AudioSource") as AudioSource;
		engineSound.clip = Resources.Load("Audio/InGame/" + CONST.ENGINE_SOUND, typeof(AudioClip)) as AudioClip;
		engineSound.loop = true;
		engineSound.volume = PlayerPrefs.GetFloat(CONST.KEY_SFX_VOLUME_LEVEL, 8) * 0.1f;
		GameController.GetInstance().SetPlayer(this, transform);
	}

	public float CurrentCombo {
		get { return combo; }
	}

	void OnGameStart(RREvent evt) {
		racing = true;
		GetComponent<Recorder>().startRecording();
		engineSound.Play();
	}

	void OnGamePause(RREvent evt) {
		engineSound.Stop();
	}

	void OnGameResume(RREvent evt) {
		engineSound.Play();
	}

	void OnGameEnd(RREvent evt) {
		racing = false;
	}

	// The race is over: the running combo counts.
	void Cleanup() {
		EndCombo();
		engineSound.Stop();
	}

	private bool IsDriving() {
		return racing && GameController.GetInstance().GameCurrentState == GameState.GameRunning;
	}

	// Pedal: any touch is full gas. Throttle bar: the touch's height over the lower half of the screen.
	private float GetGas() {
		float gas = 0f;
		for(int i = 0; i < Input.touchCount; i++) {
			Touch t = Input.touches[i];
			if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
			if(PlayerPrefs.GetInt(CONST.KEY_GAS_SOURCE, 0) == 0) {
				gas = 1f;
			} else {
				gas = Mathf.Max(gas, Mathf.Clamp01(t.position.y / (Screen.height * 0.5f)));
			}
		}
		return gas;
	}

	void FixedUpdate() {
		if(!IsDriving()) {
			return;
		}
		float dt = Time.deltaTime;
		float sensitivity = Mathf.Clamp(PlayerPrefs.GetFloat(CONST.KEY_STEERING_SENSITIVITY, 5), CONST.STEERING_MIN, CONST.STEERING_MAX);
		Steer = Mathf.Clamp(Input.acceleration.x * sensitivity * CONST.STEERING_FACTOR / 5f, -1f, 1f);

		// Engine force against rolling and cornering resistance; the speed is in km/h.
		float force = GetGas() * CONST.MAX_TORQUE / CONST.DRIVE_RATIO * 0.5f;
		float resistance = MySpeed * (0.2f + Mathf.Abs(Steer) * 0.5f);
		MySpeed = Mathf.Clamp(MySpeed + (force - resistance) * dt, 0f, CONST.CAR_MAX_POSSIBLE_SPEED);
		topSpeed = (int)Mathf.Max(topSpeed, MySpeed);

		// The body turns with the steering; the direction of travel follows it as the wheels grip,
		// and the difference between the two is the drift angle.
		transform.Rotate(Vector3.up, Steer * MySpeed * CONST.TURN_SPEED * 10f * dt);
		float bodyYaw = transform.eulerAngles.y;
		heading += Mathf.DeltaAngle(heading, bodyYaw) * Mathf.Clamp01(CONST.WHEEL_GRIP * 3f * dt);
		driftAngle = Mathf.Abs(Mathf.DeltaAngle(heading, bodyYaw));
		Vector3 direction = Quaternion.Euler(0, heading, 0) * Vector3.forward;
		transform.position = transform.position + direction * (MySpeed / 3.6f * dt);

		UpdateDrift(dt);
		UpdateLaps();
	}

	private void UpdateDrift(float dt) {
		bool inZone = MySpeed >= CONST.SPEED_MIN && MySpeed <= CONST.SPEED_MAX
			&& driftAngle >= CONST.ANGLE_MIN && driftAngle <= CONST.ANGLE_MAX;
		if(inZone) {
			zoneTime += dt;
			if(zoneTime >= CONST.ZONE_TIME_MIN) {
				combo += MySpeed * driftAngle * dt;
				noDriftTime = 0f;
			}
		} else {
			zoneTime = 0f;
			if(combo > 0) {
				noDriftTime += dt;
				if(noDriftTime >= CONST.COMBO_DELAY) {
					EndCombo();
				}
			}
		}
	}

	// The running combo goes to the score; a big one gets the crowd's cheer.
	private void EndCombo() {
		int points = (int)combo;
		combo = 0f;
		noDriftTime = 0f;
		if(points == 0) {
			return;
		}
		GameController.GetInstance().TotalScore += points;
		bestCombo = Mathf.Max(bestCombo, points);
		if(points >= CONST.COMBO_SOUND_THES && PlayerPrefs.GetInt(CONST.KEY_CROWD_SOUND_STATE, 1) == 1) {
			GameObject cheer = new GameObject("ComboSoundPlayer");
			cheer.AddComponent("AudioSource");
			cheer.AddComponent("ComboSoundPlayer");
		}
	}

	private void UpdateLaps() {
		GameController game = GameController.GetInstance();
		if(Vector3.Distance(transform.position, game.midLapGo.transform.position) < LAP_MARKER_RADIUS) {
			midLapPassed = true;
		} else if(midLapPassed && Vector3.Distance(transform.position, game.lapGo.transform.position) < LAP_MARKER_RADIUS) {
			midLapPassed = false;
			laps++;
			print("Lap " + laps + " of " + CONST.LAP_COUNT);
			// Practice runs on past its laps until it is left from the pause.
			if(laps >= CONST.LAP_COUNT && PlayerPrefs.GetString(CONST.KEY_DRIFT_TYPE, CONST.DEFAULT_DRIFT_TYPE) == CONST.DRIFT_TYPE1) {
				game.SendMessage("OnGameEnd", new GameEvent(GameEvent.GAME_FINISHED));
			}
		}
	}
}
