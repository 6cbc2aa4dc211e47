/*
 * Moves this object's CharacterController each frame from the touch joystick value. The stick's x
 * and y become local x and z, are turned into world space, scaled by speed and pulled down by
 * gravity. No movement happens while the look component's guiOpen is set or the Player's breaking
 * flag is true.
 */
using UnityEngine;
using S_Inventory;

public class FPTController : MonoBehaviour
{
	private S_Inventory.InventoryUI InvUI;
	private FPTMouseLook fptM;
	public float speed = 6.0f;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	private Vector3 moveDirection = Vector3.zero;
	private Player player;

	void Start ()
	{
		fptM = GameObject.Find ("FPTouchPlayer").GetComponent<FPTMouseLook>();
	}

	void Awake ()
	{
		InvUI = FindObjectOfType<S_Inventory.InventoryUI>();
		player = FindObjectOfType<Player>();
	
	}
    
	void  Update ()
	{
		if (!fptM.guiOpen)
		{
			CharacterController controller = GetComponent<CharacterController>();
			moveDirection = new Vector3(FPTouchControllerValue.Joystick.x, 0, FPTouchControllerValue.Joystick.y);

			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
			// moveDirection is rebuilt every frame, so this downward term never builds up: with
			// gravity 20 and a 0.02 s frame, y drops by 0.4, and Move scales it by deltaTime
			// again.
			moveDirection.y -= gravity * Time.deltaTime;

			if (!player.breaking)
			{
				controller.Move(moveDirection * Time.deltaTime);
			}
		}      
	}
}
