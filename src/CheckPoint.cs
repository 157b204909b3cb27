/*
 * Draws a red ray, ten times trackDirection, from this track point.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour 
{
	public CheckPoint nextCheckPoint;
	public Vector3 trackDirection;

	void OnDrawGizmos() 
	{
		Gizmos.color = Color.red;
		Gizmos.DrawRay(transform.position, trackDirection*10);
	}
}
