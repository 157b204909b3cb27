using UnityEngine;

/// <summary>
/// Sends targetMessage to targetListener once, on a touch or on the message Skip, and then removes
/// itself.
/// </summary>
public class TouchToSkip : MonoBehaviour {
	public GameObject targetListener;
	public string targetMessage;

	private bool skipped = false;

	void Update() {
		for(int i = 0; i < Input.touchCount; i++) {
			if(Input.touches[i].phase == TouchPhase.Began) {
				Skip();
				return;
			}
		}
	}

	void Skip() {
		if(skipped) {
			return;
		}
		skipped = true;
		targetListener.SendMessage(targetMessage);
		Destroy(this);
	}
}
