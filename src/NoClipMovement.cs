/*
 * Moves the object each frame, scaled by frame time, along its own axes: the movement axes steer
 * it, Jump raises it and left Shift lowers it.
 */
using UnityEngine;

public class NoClipMovement : MonoBehaviour {

	public float speed;
	public float vertSpeed;

	// Update is called once per frame
	void Update () {
		float x = Input.GetAxis("Horizontal");
		float y = Input.GetAxis("Vertical");
		float up = Input.GetAxis("Jump");
		float down = Input.GetKey(KeyCode.LeftShift) ? 1 : 0;
		float deltaTime = Time.deltaTime;
		transform.Translate(new Vector3(x * speed * deltaTime, 0, y * speed * deltaTime));
		transform.Translate(new Vector3(0, (up - down) * vertSpeed * deltaTime, 0));
	}
}
