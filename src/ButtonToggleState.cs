/// <summary>
/// Stored as an int by the options screen, so the values are fixed.
/// </summary>
public enum ButtonToggleState {
	ToggleInactive = 0,
	ToggleActive = 1
}
