using System.Collections;
using UnityEngine;

/// <summary>
/// Reads a track's markers, the children of the object named after the level, and hands them to
/// the GameController. Numbered markers (checkpoint_1, checkpoint_2, ...) are taken in order until
/// one is missing.
/// </summary>
public class LevelParser {
	private ArrayList checkPoints = new ArrayList();

	public void setupLevel(GameController controller, string levelName) {
		GameObject root = GameObject.Find(levelName);

		controller.PlayerStartGO = GameUtil.FindChildByName(root, "start");

		GameObject go;
		for(int i = 1; (go = GameUtil.FindChildByName(root, "spawnpoint_" + i)) != null; i++) {
			controller.AddSpawnPoint(go);
		}
		for(int i = 1; (go = GameUtil.FindChildByName(root, "checkpoint_" + i)) != null; i++) {
			controller.AddCheckPoint(go);
			checkPoints.Add(go.GetComponent<CheckPoint>());
		}
		for(int i = 1; (go = GameUtil.FindChildByName(root, "intropoint_" + i)) != null; i++) {
			controller.AddIntroPoint(go);
		}
		for(int i = 1; (go = GameUtil.FindChildByName(root, "replaypoint_" + i)) != null; i++) {
			controller.AddReplayPoint(go);
		}
		for(int i = 1; (go = GameUtil.FindChildByName(root, "lappoint_" + i)) != null; i++) {
			controller.AddLapPoint(go);
		}
	}

	/// <summary>
	/// Joins the checkpoints in order; the last one leads back to the first.
	/// </summary>
	public void setupCheckpoints() {
		for(int i = 0; i < checkPoints.Count; i++) {
			CheckPoint cp = checkPoints[i] as CheckPoint;
			cp.nextCheckPoint = checkPoints[(i + 1) % checkPoints.Count] as CheckPoint;
		}
	}
}
