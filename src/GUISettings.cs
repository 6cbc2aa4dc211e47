/*
 * Draws an immediate-mode settings overlay with a Joystick toggle at the top left, a Rotation
 * toggle at the top right and a Menu button at the top centre. Each toggle flips a private flag
 * that decides whether its column of option buttons is drawn. Choosing an option passes the
 * matching enum value to a static FPTouchController setter, and Menu loads the scene named Menu.
 */
using UnityEngine;

public class GUISettings : MonoBehaviour
{
	private bool isOpenWindowJoystick = false; 
	private bool isOpenWindowRotation = false; 

	/// <summary>
	/// OnGUI may run several times a frame, but GUI.Button returns true only for the click event,
	/// so each click flips a toggle once.
	/// </summary>
	void OnGUI ()
	{
		if (GUI.Button (new Rect (0, 0, 100, 50), "Joystick"))
		{
			isOpenWindowJoystick = !isOpenWindowJoystick;
		}

		if (isOpenWindowJoystick)
		{
			if (GUI.Button (new Rect (0, 55, 150, 50), "Dynamic Joystick"))
			{
				FPTouchController.SetJoystickType (FPTouchController.JoystickEnum.Dynamic);
			}

			if (GUI.Button (new Rect (0, 105, 150, 50), "Static Joystick"))
			{
				FPTouchController.SetJoystickType (FPTouchController.JoystickEnum.Static);
			}

			if (GUI.Button (new Rect (0, 155, 200, 50), "Acceleration (Only Mobile)"))
			{
				FPTouchController.SetJoystickType (FPTouchController.JoystickEnum.Acceleration);
			}
		}

		if (GUI.Button (new Rect (Screen.width - 100, 0, 100, 50), "Rotation"))
		{
			isOpenWindowRotation = !isOpenWindowRotation;
		}

		if (isOpenWindowRotation)
		{
			// Right-side buttons are anchored by subtracting their width from Screen.width; on a
			// 1280-wide screen this button spans x 1130 to 1280.
			if (GUI.Button (new Rect (Screen.width - 150, 55, 150, 50), "Classic"))
			{
				FPTouchController.SetRotationType (FPTouchController.RotationEnum.Classic);
			}

			if (GUI.Button (new Rect (Screen.width - 150, 105, 150, 50), "Joystick"))
			{
				FPTouchController.SetRotationType (FPTouchController.RotationEnum.Joystick);
			}

			if (GUI.Button (new Rect (Screen.width - 200, 155, 200, 50), "Acceleration (Only Mobile)"))
			{
				FPTouchController.SetRotationType (FPTouchController.RotationEnum.Acceleration);
			}

			if (GUI.Button (new Rect (Screen.width - 200, 205, 200, 50), "Gyroscope (Only Mobile)"))
			{
				FPTouchController.SetRotationType (FPTouchController.RotationEnum.Gyroscope);
			}
		}

		if (GUI.Button (new Rect (Screen.width/2, 0, 100, 50), "Menu"))
		{
			Application.LoadLevel ("Menu");
		}
	}
}
