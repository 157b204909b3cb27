/// <summary>
/// The race's state, which GameController keeps.
/// </summary>
public enum GameState {
	GameIntro,
	GameCountDown,
	GameRunning,
	GamePaused,
	GameFinished,
	GameReplay
}
