/*
 * Moves a CharacterController each frame from input and keeps its own vertical speed for gravity
 * and jumps. A sprint can only start or stop on the ground. A timed wall run cancels gravity while
 * the player sprints along a wall in the air. During a wall run, the wall normal recorded from
 * collision callbacks tilts the main camera, eased in and out by a smoothed blend value.
 */
using UnityEngine;

public class PlayerMovment : MonoBehaviour
{
	public float horizontalSpeed;
	public float verticalSpeed;
	public float jumpHeigt;
	public float gravity;
	public float maxFallSpeed;
	public float sprintSpeed;
	public float wallRunTime;
	public float wallRunCoolDown;
	public float cameraRotateAmount;
	public float cameraRotateSpeed;

	private CharacterController charCon;
	private int maxJumps = 1;
	private int jumps;
	private Vector3 move;
	private float gravityValue;
	private bool sprinting;
	private float wallRunTimer;
	private float wallRunCoolDownTimer;
	private bool isWallRunning;
	private Vector3 currentWallNormal;
	private float camRotateValue;
	private float camRotateVelocity;
	private float currentCamRotation;
	private bool gravityEnabled = true;

	void Start()
	{
		charCon = GetComponent<CharacterController>();
	}

	void Update()
	{
		float x = Input.GetAxis("Horizontal");
		float z = Input.GetAxis("Vertical");
		move = new Vector3(x * horizontalSpeed, 0, z * verticalSpeed);

		// Both checks need the ground, so a sprint started on the ground carries through a jump
		// until landing.
		if (Input.GetButton("Sprint") && charCon.isGrounded)
			sprinting = true;

		if (charCon.isGrounded && !Input.GetButton ("Sprint"))
			sprinting = false;

		if (sprinting)
			move = new Vector3 (x * sprintSpeed, 0, z * sprintSpeed);

		if (charCon.isGrounded) //gravity calcs
		{
			gravityValue = 0;
			charCon.slopeLimit = 90;
			charCon.stepOffset = 1;
		}
		else
		{
			if (gravityEnabled)
				gravityValue -= gravity * Time.deltaTime;
			charCon.slopeLimit = 45;
			charCon.stepOffset = 0.1f;
		}

		if (Input.GetButton("Jump") && charCon.isGrounded)
		{
			gravityValue = jumpHeigt;
		}

		// Sides must be the only collision flag, so touching a floor or ceiling at the same time
		// does not start a run.
		if (charCon.collisionFlags == CollisionFlags.Sides && !charCon.isGrounded && sprinting && !isWallRunning && wallRunCoolDownTimer <= 0 )//wall run calcs!
		{
			isWallRunning = true;
			wallRunTimer = wallRunTime;
		}

		if (isWallRunning)
		{
			gravityValue = 0;
			gravityEnabled = false;
			currentCamRotation = 1;
			if (Input.GetButtonDown("Jump"))
			{
				wallRunCoolDownTimer = wallRunCoolDown;
				isWallRunning = false;
				gravityEnabled = true;
				gravityValue = jumpHeigt;
			}
		}
		else
		{
			gravityEnabled = true;
			currentCamRotation = 0;
		}

		if (wallRunTimer > 0)
			wallRunTimer -= Time.deltaTime;

		if (wallRunCoolDownTimer > 0)
			wallRunCoolDownTimer -= Time.deltaTime;

		Vector3 charVel = charCon.velocity;
		charVel.y = 0;
		if (isWallRunning)
		{
			// The run also ends when horizontal speed drops below 7.5 or contact stops being
			// sides-only, and each ending starts the cooldown before another run.
			if (wallRunTimer <= 0 || charVel.magnitude < 7.5f || Input.GetButtonDown("Jump") || charCon.collisionFlags != CollisionFlags.Sides)
			{
				wallRunCoolDownTimer = wallRunCoolDown;
				isWallRunning = false;
			}
		}

		camRotateValue = Mathf.SmoothDamp(camRotateValue, currentCamRotation, ref camRotateVelocity, cameraRotateSpeed);

		// A larger cameraRotateAmount gives less tilt. With 1 and a wall normal of (1,0,0), tilt
		// is (1,1,0), a 45° turn from up.
		Vector3 tilt = currentWallNormal + (Vector3.up * cameraRotateAmount);
		Quaternion toRot = currentCamRotation == 1 ? Quaternion.FromToRotation(Vector3.up, tilt) :  Quaternion.identity;

		Camera.main.transform.localRotation = Quaternion.Slerp(Camera.main.transform.localRotation, toRot, camRotateValue);
		
		gravityValue = Mathf.Clamp(gravityValue, -maxFallSpeed, 10000);

		move.y = gravityValue;
		// gravityValue is a speed, so it is scaled by deltaTime along with the input. The player's
		// rotation then turns the whole move from local to world space.
		charCon.Move(transform.TransformDirection(move * Time.deltaTime));
	}

	void OnControllerColliderHit(ControllerColliderHit col)
	{
		// Only hits with a perfectly horizontal normal, such as vertical walls, update the stored
		// normal; floors and slopes leave it unchanged.
		if (col.normal.y == 0)
			currentWallNormal = col.normal;
	}
}
