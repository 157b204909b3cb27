/// <summary>
/// The menu sounds that UISoundController plays.
/// </summary>
public enum UISound {
	SELECT_SOUND,
	CHANGE_SELECTION_SOUND,
	LOCKED_SOUND,
	POPUP_CLOSE
}
