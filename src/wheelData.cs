/*
 * Per-wheel data holder: spin, steering limit, visual transform, drive and handbrake flags,
 * starting rotation.
 */
using UnityEngine;

public class wheelData
{
    public float rotation;
    public float maxSteerAngle;
    public Transform graphic;
    public bool powered;
    public bool handbraked;
    public Vector3 originalRotation;
}
