using UnityEngine;

/// <summary>
/// The options screen's slider, a GUITexture over the whole bar: a touch along it moves the knob,
/// and on release it sends message to target with the value, 0 to 10. SetState ToggleInactive
/// makes it take no touches.
/// </summary>
public class UISlider : MonoBehaviour {
	public const float MAX_VALUE = 10f;

	public GameObject target;
	public string message = string.Empty;
	public float value = 0f;
	public ButtonToggleState state = ButtonToggleState.ToggleActive;

	private bool dragging = false;

	void Update() {
		if(state == ButtonToggleState.ToggleInactive) {
			return;
		}
		GUILayer layer = Camera.main.GetComponent("GUILayer") as GUILayer;
		Rect bar = guiTexture.GetScreenRect();
		for(int i = 0; i < Input.touches.Length; i++) {
			Touch t = Input.touches[i];
			if(t.phase == TouchPhase.Began && layer.HitTest(t.position) == guiTexture) {
				dragging = true;
			}
			if(!dragging) {
				continue;
			}
			value = Mathf.Round(Mathf.Clamp01((t.position.x - bar.x) / bar.width) * MAX_VALUE);
			if(t.phase == TouchPhase.Ended) {
				dragging = false;
				target.SendMessage(message, value);
			}
		}
	}

	public void AdjustSliderPosition(float newValue) {
		value = Mathf.Clamp(newValue, 0f, MAX_VALUE);
	}

	public void SetState(ButtonToggleState newState) {
		state = newState;
		dragging = false;
	}
}
