/*
 * Sways this transform's local x and y around their starting position while the touch joystick is
 * pushed, and leaves z as it is. Nothing moves while the look component's guiOpen flag is set.
 */
using UnityEngine;

public class FPTHeadBob : MonoBehaviour
{
	private FPTMouseLook fptM;
	public bool headBobEnabled;
	public Vector2 headBobDistance;
	public float headBobSpeed = 5f;

	private Vector2 initialLocalPos;
	private Transform t;

	void Start()
	{
		t = transform;

		initialLocalPos = t.localPosition;
		fptM = GameObject.Find ("FPTouchPlayer").GetComponent<FPTMouseLook>();
	}

	void Update()
	{
		if (!fptM.guiOpen)
		{
			if (headBobEnabled)
			{
				// The weight is the summed absolute stick axes capped at 1: a stick at (0.3, 0.4)
				// gives 0.7, so the position sits 70% of the way from rest toward the bob.
				float bobWeight = Mathf.Min(1,(Mathf.Abs(FPTouchControllerValue.Joystick.y) + Mathf.Abs(FPTouchControllerValue.Joystick.x)));

				float xBob = initialLocalPos.x + headBobDistance.x * Mathf.Sin(Time.time * headBobSpeed + Mathf.PI/2);
				float xMove = initialLocalPos.x * (1 - bobWeight) + xBob * bobWeight;

				// y runs at twice the x frequency, and x is shifted by pi/2, which traces a
				// figure-eight sway.
				float yBob = initialLocalPos.y +  headBobDistance.y * Mathf.Sin(Time.time * 2 * headBobSpeed);
				float yMove = initialLocalPos.y * (1 - bobWeight) + yBob * bobWeight;
				
				t.localPosition = new Vector3(xMove, yMove, t.localPosition.z);
			}
		}
	}
}
