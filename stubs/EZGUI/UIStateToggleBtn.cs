// Stand-in for the EZ GUI plug-in: a button that shows one of its named states.
public class UIStateToggleBtn : UIButton {
	public string[] states = new string[0];
	public string StateName = "";

	public void SetToggleState(string stateName) {
		if (System.Array.IndexOf(states, stateName) >= 0) StateName = stateName;
	}
}
