// Stand-in for the EZ GUI plug-in: the base of its sprites and controls, which can be hidden.
using UnityEngine;

public class SpriteRoot : MonoBehaviour {
	bool hidden;

	public virtual void Hide(bool tf) { hidden = tf; }
	public bool IsHidden() { return hidden; }

	public void SetMainTexture(Texture tex) {
		if (renderer != null) renderer.sharedMaterial.mainTexture = tex;
	}
}
