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
				// Blend weight from joystick deflection, capped at 1. At rest the head returns to
				// its start position; at full tilt the whole bob applies.
				float tmp = Mathf.Min(1,(Mathf.Abs(FPTouchControllerValue.Joystick.y) + Mathf.Abs(FPTouchControllerValue.Joystick.x)));

				float yMove_tmp = initialLocalPos.x + headBobDistance.x * Mathf.Sin(Time.time * headBobSpeed + Mathf.PI/2);
				float yMove = initialLocalPos.x * (1 - tmp) + yMove_tmp * tmp;

				// Vertical bob runs at twice the sideways frequency, giving two dips per sway
				// cycle.
				float zMove_tmp = initialLocalPos.y +  headBobDistance.y * Mathf.Sin(Time.time * 2 * headBobSpeed);
				float zMove = initialLocalPos.y * (1 - tmp) + zMove_tmp * tmp;
				
				t.localPosition = new Vector3(yMove, zMove, t.localPosition.z);
			}
		}
	}
}
