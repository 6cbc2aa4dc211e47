/*
 * Moves the object's CharacterController each frame with a vertical speed that gravity pulls down.
 * jump() only arms a jump while grounded, and Update applies jumpSpeed on a grounded frame.
 * trampoline() sets jumpSpeed to 25, which works as a flag: Update applies it even in the air. On
 * landing, gravity and jumpSpeed reset to 20 and 8.
 */
using UnityEngine;
using UnityEngine.UI;

public class Jump : MonoBehaviour
{
    public float jumpSpeed = 14.0f;
    public float gravity = 20.0f;
    public Vector3 moveDirection = Vector3.zero;
    public int jumpspeed;
    bool jump_pressed;

    public bool jumping;

    public void trampoline()
    {
      jumpSpeed = 25;
    }

    public void jump()
    {

        if (GetComponent<CharacterController>().isGrounded == true || jumpSpeed == 25)
        {

            jump_pressed = true;
            jumping = true;


        }


    }


    void Update()
    {
        if ((GetComponent<CharacterController>().isGrounded == true && jump_pressed == true) || jumpSpeed == 25)
        {
            if (jumpSpeed == 25)
            {
                // Moving jumpSpeed off 25 limits the trampoline boost to one frame. The next frame
                // falls back to the grounded check.
                jumpSpeed = 24.9f;
            }
            moveDirection.y = jumpSpeed;
            jump_pressed = false;


        }

        // Apply gravity
        moveDirection.y -= gravity * Time.deltaTime;

        // Move the controller
        GetComponent<CharacterController>().Move(moveDirection * Time.deltaTime);
        // Landing resets gravity, which JetPack may have changed, and jumpSpeed, so a trampoline
        // boost lasts a single bounce.
        if (GetComponent<CharacterController>().isGrounded == true && jump_pressed == false)
        {
            jumping = false;

            moveDirection.y = 0;
            gravity = 20;
            jumpSpeed = 8;
        }
    }
}
