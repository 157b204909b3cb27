/// <summary>
/// The pop-up's title icon; each name is a state of the title toggle.
/// </summary>
public enum PopUpTitleId {
	PopUp_Title_Exit,
	PopUp_Title_Erase,
	PopUp_Title_LeaderBoard,
	PopUp_Title_Locked,
	PopUp_Title_Position,
	PopUp_Title_Return,
	PopUp_Title_Tip,
	PopUp_Title_Unlocked,
	PopUp_Title_Warning
}
