using UnityEngine;

/// <summary>
/// Mouse look for the desktop builder: turns by the "Mouse X" and "Mouse Y" axes while canLook is
/// on, as FPTMouseLook does with touch values.
/// </summary>
public class CustomMouseLook : MonoBehaviour
{
	/// <summary>
	/// Switched off by PlayerGUI while a panel is open.
	/// </summary>
	public static bool canLook = true;
	public float sensitivityX = 5f;
	public float sensitivityY = 5f;
	public float minimumY = -60f;
	public float maximumY = 60f;
	public FPTMouseLook.RotationAxes axes = FPTMouseLook.RotationAxes.MouseXAndY;

	private float rotationY = 0F;

	void Update ()
	{
		if (!canLook)
			return;

		float turnX = Input.GetAxis("Mouse X") * sensitivityX;
		float turnY = Input.GetAxis("Mouse Y") * sensitivityY;
		if (axes == FPTMouseLook.RotationAxes.MouseX)
		{
			transform.Rotate(0, turnX, 0);
			return;
		}

		// Pitch is kept in its own field and clamped, and negated so moving the mouse up looks up.
		rotationY = Mathf.Clamp(rotationY + turnY, minimumY, maximumY);
		float yaw = transform.localEulerAngles.y + (axes == FPTMouseLook.RotationAxes.MouseXAndY ? turnX : 0);
		// The roll is kept, so the wall-run tilt PlayerMovment gives the camera shows.
		transform.localEulerAngles = new Vector3(-rotationY, yaw, transform.localEulerAngles.z);
	}
}
