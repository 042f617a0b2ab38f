using UnityEngine;

/// <summary>
/// On the player's camera: moving the mouse sideways turns the Player, up and down tilts the camera,
/// which stops at straight up and straight down.
/// </summary>
public class Mouse_Look : MonoBehaviour {

    public float sensitivity = 5;

    float tilt;

	// Update is called once per frame
	void Update () {
        transform.parent.Rotate(new Vector3(0, Input.GetAxis("Mouse X") * sensitivity, 0));

        float newTilt = Mathf.Clamp(tilt - Input.GetAxis("Mouse Y") * sensitivity, -90, 90);
        transform.Rotate(new Vector3(newTilt - tilt, 0, 0));
        tilt = newTilt;
	}
}
