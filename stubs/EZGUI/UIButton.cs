// Stand-in for the EZ GUI plug-in: a button that calls a method of a script when it is tapped. The
// player's tap reaches it through Tap, in place of EZ GUI's own touch handling.
using UnityEngine;

public class UIButton : SpriteRoot {
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public bool controlIsEnabled = true;

	public virtual void Tap() {
		if (IsHidden() || !controlIsEnabled || scriptWithMethodToInvoke == null || methodToInvoke == "") return;
		scriptWithMethodToInvoke.Invoke(methodToInvoke, 0);
	}
}
