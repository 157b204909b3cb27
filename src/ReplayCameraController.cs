using System.Collections;
using UnityEngine;

/// <summary>
/// During the replay, puts the main camera at the replay point nearest the car, turned as that
/// point is, with the replay field of view.
/// </summary>
public class ReplayCameraController : MonoBehaviour {
	void Start() {
		Camera.main.fieldOfView = PlayerPrefs.GetInt(CONST.KEY_REPLAY_CAM_FOV, CONST.REPLAY_CAM_FOV);
	}

	void LateUpdate() {
		Vector3 carPos = GameController.GetInstance().GetPlayer().transform.position;
		ArrayList points = GameController.GetInstance().ReplayPointList;
		GameObject nearest = null;
		float minDist = Mathf.Infinity;
		foreach(GameObject p in points) {
			float dist = (p.transform.position - carPos).sqrMagnitude;
			if(dist < minDist) {
				minDist = dist;
				nearest = p;
			}
		}
		if(nearest == null) {
			return;
		}
		Camera.main.transform.position = nearest.transform.position;
		Camera.main.transform.rotation = nearest.transform.rotation;
	}
}
