/*
 * Orbits this object around a target under mouse control, toggled by the C key and starting
 * switched off. Start seeds yaw and pitch from the current rotation. LateUpdate adds mouse motion
 * to them, limits the pitch, and places the object distance units behind the target along that
 * rotation.
 */
using UnityEngine;

public class CameraMouseOrbit : MonoBehaviour
{
    public Transform target;
    public float distance = 10.0f;
    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;
	
    public int yMinLimit = -20;
    public int yMaxLimit = 80;

    private float x = 0.0f;
    private float y = 0.0f;
    private bool enabledThisScript = false;
    private bool enabledThisScriptKey = false;
    
    void Start ()
    {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;

        if ( GetComponent < Rigidbody > () )
            GetComponent < Rigidbody > ().freezeRotation = true;
    }
 
    void LateUpdate()
    {
        // The toggle flips on the first frame C is no longer reported after being reported, so
        // holding the key flips it only once.
        if (Util.KeyPressed(KeyCode.C))
            enabledThisScriptKey = true;
        else if (enabledThisScriptKey)
        {
            enabledThisScriptKey = false;
            enabledThisScript = !enabledThisScript;
        }
        if (!enabledThisScript)
            return;
    
        if (target)
        {
            x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
            y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;

            // ClampAngle wraps once by 360 and then clamps, so -370 becomes -10 and stays there,
            // while 100 becomes 80.
            y = ClampAngle(y, yMinLimit, yMaxLimit);

            Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);

            Quaternion rotation = Quaternion.Euler(y, x, 0);

            // Rotating (0, 0, -distance) puts the camera behind the target on its own forward
            // axis, so the camera faces the target.
            Vector3 position = rotation * negDistance + target.position;

            transform.rotation = rotation;
            transform.position = position;
        }
    }

    private static float ClampAngle(float angle ,float min ,float max)
    {
        if (angle < -360) angle += 360;
        if (angle > 360) angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
}
