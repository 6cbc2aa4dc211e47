// Replacement for the FPTouchController package: turns touches into joystick and rotation values.
using UnityEngine;

/// <summary>The values the controller gives the scripts each frame.</summary>
public static class FPTouchControllerValue
{
	public static Vector2 Joystick;
	public static Vector2 Rotation;
}

/// <summary>
/// A touch on the left half of the screen drives the joystick (at most 1 long), a drag on the
/// right half the rotation (movement times Sensitivity).
/// </summary>
public class FPTouchController : MonoBehaviour
{
	public enum JoystickEnum { Dynamic, Static, Acceleration }
	public enum RotationEnum { Classic, Joystick, Acceleration, Gyroscope }

	static JoystickEnum joystickType;
	static RotationEnum rotationType;

	public Vector2 Sensitivity = new Vector2(7, 7);
	public float joystickRadius = 100;
	public Vector2 staticCentre = new Vector2(120, 120);

	int joystickFinger = -1, rotationFinger = -1;
	Vector2 joystickOrigin, rotationOrigin;

	public static void SetJoystickType(JoystickEnum type) { joystickType = type; }
	public static void SetRotationType(RotationEnum type) { rotationType = type; }

	/// <summary>Lets go of the joystick and centres it.</summary>
	public void fixJoyStick()
	{
		joystickFinger = -1;
		FPTouchControllerValue.Joystick = Vector2.zero;
	}

	static Vector2 Limit(Vector2 v) { return v.magnitude > 1 ? v / v.magnitude : v; }

	void Update()
	{
		Vector2 turn = Vector2.zero;
		foreach (Touch t in Input.touches)
		{
			bool ended = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
			if (t.phase == TouchPhase.Began && t.position.x < Screen.width / 2 && joystickFinger < 0)
			{
				joystickFinger = t.fingerId;
				joystickOrigin = joystickType == JoystickEnum.Static ? staticCentre : t.position;
			}
			else if (t.phase == TouchPhase.Began && t.position.x >= Screen.width / 2 && rotationFinger < 0)
			{
				rotationFinger = t.fingerId;
				rotationOrigin = t.position;
			}
			if (t.fingerId == joystickFinger)
			{
				FPTouchControllerValue.Joystick = ended ? Vector2.zero : Limit((t.position - joystickOrigin) / joystickRadius);
				if (ended) joystickFinger = -1;
			}
			else if (t.fingerId == rotationFinger)
			{
				if (!ended && rotationType == RotationEnum.Joystick) turn = Vector2.Scale(Limit((t.position - rotationOrigin) / joystickRadius), Sensitivity);
				else if (!ended && rotationType == RotationEnum.Classic) turn = Vector2.Scale(t.deltaPosition, Sensitivity);
				if (ended) rotationFinger = -1;
			}
		}
		Vector2 tilt = new Vector2(Input.acceleration.x, Input.acceleration.y);
		if (joystickType == JoystickEnum.Acceleration) FPTouchControllerValue.Joystick = Limit(tilt);
		if (rotationType == RotationEnum.Acceleration || rotationType == RotationEnum.Gyroscope) turn = Vector2.Scale(tilt, Sensitivity);
		FPTouchControllerValue.Rotation = turn;
	}
}
