/*
 * Rotates this transform from the touch rotation value, as yaw, pitch or both according to axes.
 * Its public guiOpen flag also pauses the movement and head bob scripts, which look it up on the
 * FPTouchPlayer object.
 */
using UnityEngine;

public class FPTMouseLook : MonoBehaviour
{
	public bool guiOpen = false;
	public float minimumX = -360f;
	public float maximumX = 360f;
	public float minimumY = -60f;
	public float maximumY = 60f;
	public RotationAxes axes = RotationAxes.MouseXAndY;

	/// <summary>
	/// Pitch is kept in this field rather than read back from the euler angles, so the clamp works
	/// even though Unity reports angles in the 0 to 360 range.
	/// </summary>
	private float rotationY = 0F;

	void Update ()
	{
		if (!guiOpen)
		{
			if (axes == RotationAxes.MouseXAndY)
			{
				float rotationX;

				rotationX = transform.localEulerAngles.y + FPTouchControllerValue.Rotation.x;
				rotationY += FPTouchControllerValue.Rotation.y;
				rotationY = Mathf.Clamp (rotationY, this.minimumY, this.maximumY);
				
				// Pitch is negated so a positive input looks up; yaw is added onto the current
				// angle without any clamp.
				transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
			}
			else if (axes == RotationAxes.MouseX)
			{
				transform.Rotate(0, FPTouchControllerValue.Rotation.x, 0);
			}
			else
			{
				rotationY += FPTouchControllerValue.Rotation.y;
				rotationY = Mathf.Clamp (rotationY, this.minimumY, this.maximumY);
				transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
			}
		}
	}

	void Start ()
	{
		// Freezing rotation stops physics from turning a Rigidbody whose rotation this script sets
		// directly.
		if (GetComponent<Rigidbody>())
		{
			GetComponent<Rigidbody>().freezeRotation = true;
		}
	}

	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}
}
