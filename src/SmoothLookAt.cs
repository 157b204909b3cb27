using UnityEngine;

/// <summary>
/// Turns its object smoothly toward the player's car; the replay points use it.
/// </summary>
public class SmoothLookAt : MonoBehaviour {
	public float damping = 6.0f;

	void LateUpdate() {
		carController car = GameController.GetInstance().GetPlayer();
		Quaternion wanted = Quaternion.LookRotation(car.transform.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, wanted, Time.deltaTime * damping);
	}
}
