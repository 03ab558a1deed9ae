/*
 * Keeps the camera behind and above a target, easing its yaw and height toward the target's each
 * frame and then aiming it at a point offset from the target by elevation. It starts enabled, and
 * C toggles it once the key stops being reported, the same scheme CameraMouseOrbit uses from a
 * disabled start.
 */
using UnityEngine;
// Place the script in the Camera-Control group in the component menu
[AddComponentMenu("Camera-Control/Smooth Follow")]

public class CameraSmoothFollow : MonoBehaviour {
	
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public Vector3 elevation;
    private bool enabledThisScript = true;
    private bool enabledThisScriptKey = false;

    private GameObject targetElevation = null;
    void Start ()
    {
        // The helper object is created once here and reused by LateUpdate to hold the aim point,
        // so LateUpdate relies on Start having run.
        if (targetElevation == null)
            targetElevation = new GameObject("cameratargetElevation");
    }

	void LateUpdate () {
        if (Util.KeyPressed(KeyCode.C))
            enabledThisScriptKey = true;
        else if (enabledThisScriptKey)
        {
            enabledThisScriptKey = false;
            enabledThisScript = !enabledThisScript;
        }
        if (!enabledThisScript)
            return;

        if (!target)
			return;
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// With rotationDamping 3 and a 0.02 s frame the step is 0.06, closing 6% of the gap;
		// LerpAngle takes the short way round, so 350 to 10 passes through 0.
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// The camera starts at the target and backs off distance units against the eased yaw; the
		// height is then replaced with the eased value.
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;

		Vector3 temp = transform.position;
		temp.y = currentHeight;
		transform.position = temp;

        targetElevation.transform.position = target.position;
        // Translate works on the helper's own axes; the helper is never rotated here, so elevation
        // acts as a world offset.
        targetElevation.transform.Translate(elevation);
        transform.LookAt(targetElevation.transform);
	}
}
