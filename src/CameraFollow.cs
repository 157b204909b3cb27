/*
 * Each frame, after other updates, moves the camera toward a point above the target and then aims
 * it at the target's parent. Position is eased per axis with SmoothDamp. While the stabilizer is
 * on, the camera also rolls around Z by an amount driven by the player car's smoothed steering.
 * Start loads the settings from CONST and the stabilizer state from PlayerPrefs. setPlayerRef must
 * be called before LateUpdate runs with the stabilizer on, because the steering is read through
 * that reference.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
public Transform target;

    public float height = -1;
    public float distance = 10;
	public float tiltSmoothFactor = 30f;
	public float smoothFactor = 5f;
    private float smooth = 0.09f;
    /// <summary>
    /// Per-axis velocities that SmoothDamp reads and updates each frame; they persist between
    /// frames so the easing stays continuous.
    /// </summary>
    private float velocityX;
    private float velocityY;
    private float velocityZ;

    private carController playerRef;
    private float wantedAngle;
    private float maxAngleLimit;
    private float speedFactor;
    private float prevSteer;

    bool isStablizerOn = true;

    void Start()
    {
        // These overwrite whatever height, smoothing and distance were set in the inspector.
        height = CONST.CAMERA_HEIGHT;
        smooth = CONST.CAMERA_SMOOTH;
        distance = CONST.CAMERA_DIST;

        //Assigning camear target node in case it's not assgined in editor
        if (target == null &&
            GameObject.FindWithTag("cameraNode"))
        {
            target = GameObject.FindWithTag("cameraNode").transform;
        }

        //Disable the camera fix for side slider
        isStablizerOn = true;
        // A missing key defaults to 1, so roll stays on unless 0 was stored.
        int cameraStatus = PlayerPrefs.GetInt(CONST.KEY_CAMERA_STABILIZER_STATE, 1);
        if (cameraStatus == 0)
        {
            isStablizerOn = false;
        }

    }
    public void setPlayerRef(carController newRef) {
        playerRef = newRef;
    }

    void LateUpdate()
    {
        Vector3 goalPos = GetGoalPosition();

        //Smooth Camera movement
        Vector3 smoothPos = new Vector3();
        smoothPos.x = Mathf.SmoothDamp(transform.position.x, goalPos.x, ref velocityX, smooth);
        smoothPos.y = Mathf.SmoothDamp(transform.position.y, goalPos.y, ref velocityY, smooth);
        smoothPos.z = Mathf.SmoothDamp(transform.position.z, goalPos.z, ref velocityZ, smooth);

        transform.position = smoothPos;


        if (isStablizerOn)
        {

            //Camera orientation
            speedFactor = 1;
            maxAngleLimit = CONST.MAX_CAMERA_TILT * speedFactor;


            //Other approach by starting steer is to read steer
            prevSteer = Mathf.Lerp(prevSteer, -playerRef.Steer, Time.deltaTime * CONST.CAMERA_STEER_SMOOTH);
            wantedAngle = maxAngleLimit * prevSteer;

            // Pulls the tilt partway back toward level, so the roll is less than maxAngleLimit
            // times prevSteer.
            wantedAngle = Mathf.Lerp(wantedAngle, 0, Time.deltaTime * speedFactor * CONST.CAMERA_TILT_SMOOTH);
        }

        //Rotate the Camera to look to target
        Quaternion rotation = Quaternion.LookRotation(target.parent.position - transform.position);

        //Rotation around Z-axis for camera tilt
        wantedAngle = wantedAngle + rotation.eulerAngles.z;
        transform.rotation = Quaternion.Euler(rotation.eulerAngles.x + CONST.CAMERA_X_FACTOR, rotation.eulerAngles.y, wantedAngle);
    }

    Vector3 GetGoalPosition()
    {
        // Height is added on world Y only.
        Vector3 goalPos = target.position + new Vector3(0, height, 0);

        return goalPos;
    }

    float ClampAngle(float angle, float minAng, float maxAng)
    {
        if (angle < -360)
        {
            angle += 360;
        }
        if (angle > 360)
        {
            angle -= 360;
        }

        // The angle is wrapped by at most one turn before clamping, so 370 becomes 10.
        return Mathf.Clamp(angle, minAng, maxAng);
    }
}
