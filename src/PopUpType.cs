/// <summary>
/// Three pop-up kinds: None is 0, Info is 1 and Yes_No is 2.
/// </summary>
public enum PopUpType {
	PopUp_Type_None,
	PopUp_Type_Info,
	PopUp_Type_Yes_No
}
