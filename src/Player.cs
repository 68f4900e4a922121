/*
 * CharacterController movement. While grounded, Horizontal and Vertical are turned into a
 * local-space direction scaled by speed, and Jump sets an upward speed; gravity then pulls every
 * step.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public float speed = 600000000f;
    public float jumpSpeed = 8.0f;
    public float gravity = 20.0f;
    public float rotateSpeed = 9f;
    private Vector3 moveDirection = Vector3.zero;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void FixedUpdate()
    {
        CharacterController controller = GetComponent<CharacterController>();
        if (controller.isGrounded)
        {
            moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= speed;
            if (Input.GetButton("Jump"))
                moveDirection.y = jumpSpeed;
        }
        // moveDirection persists between steps, so in the air it keeps its last horizontal motion
        // and only gravity changes it.
        moveDirection.y -= gravity * Time.deltaTime;
        controller.Move(moveDirection * Time.deltaTime);
        // Horizontal also turns the body, one degree per unit of axis each step.
        transform.Rotate(0, Input.GetAxis("Horizontal"), 0);
    }
}
