/*
 * Moves a CharacterController from the Horizontal and Vertical input axes and applies its own
 * gravity and jumping, carrying vertical velocity from frame to frame.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    private float speed =12f;

	private float gravity = -30f;
	private float jumpHeight = 3f;

	public float groundDistance = 0.4f;

    public CharacterController controller;
    public Transform groundCheck;
    public LayerMask groundMask;

    Vector3 velocity;
    bool isGrounded;

    // Update is called once per frame
    void Update()
    {
        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask);

		if (isGrounded && velocity.y < 0)
		{
			// A small negative value keeps the controller pressed onto the ground, so the sphere
			// check stays true.
			velocity.y = -2f;
		}

		float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");

        Vector3 move = transform.right * x + transform.forward * z;

        controller.Move(move * speed * Time.deltaTime);

		if (Input.GetButtonDown("Jump") && isGrounded)
		{
			// Derived from v squared = 2gh: with height 3 and gravity -30, v = sqrt(180), about
			// 13.4 units per second upward.
			velocity.y = Mathf.Sqrt(jumpHeight * -2f * gravity);
		}



		velocity.y += gravity * Time.deltaTime;

		controller.Move(velocity * Time.deltaTime);



	}
}
