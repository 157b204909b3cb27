/// <summary>
/// The answer that PopUpManager sends to the caller's method.
/// </summary>
public enum PopUpResponse {
	PopUp_Done,
	PopUp_Yes,
	PopUp_No
}
