/*
 * Moves the player character through a CharacterController. Input callbacks store the latest move
 * vector and a jump request. Each Update turns and moves the character relative to the camera's
 * yaw, then applies gravity and any pending jump as a separate vertical move.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Movement : MonoBehaviour
{
    Vector2 rawMovement;

    [SerializeField] float movementSpeed = 10;
    [SerializeField] float rotationSmoothTime;

    float currentAngle;
    float currentAngleVelocity;
    float velocityY;
    bool jumpPressed;

    [Header("Gravity")]
    [SerializeField] bool jumpEnabled;
    [SerializeField] float gravity = 9.8f;
    [SerializeField] float gravityMultiplier = 2;
    [SerializeField] float groundedGravity = -.5f;
    [SerializeField] float jumpHeight = 3;

    private Animator animator;
    private CharacterController controller;
    private Camera cam;

    private void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        controller = GetComponent<CharacterController>();
        cam = Camera.main;
    }

    private void Update()
    {
        HandleMovement();
        HandleGravityandJump();
    }

    private void HandleMovement()
    {
        SetWalkingAnimation(IsWalking());

        if (IsWalking())
        {
            // Arc tangent, gets angle for vector
            var targetAngle = Mathf.Atan2(rawMovement.x, rawMovement.y) * Mathf.Rad2Deg + cam.transform.eulerAngles.y;

            // The angle is measured clockwise from forward: input (0,1) gives 0°, (1,0) gives 90°,
            // and the camera yaw is then added. SmoothDampAngle eases toward it and handles
            // wrap-around, so going from 350° to 10° turns by 20°.
            currentAngle = Mathf.SmoothDampAngle(currentAngle, targetAngle, ref currentAngleVelocity, rotationSmoothTime);
            transform.rotation = Quaternion.Euler(0f, currentAngle, 0f);

            // Movement uses the unsmoothed target angle, so direction changes immediately while
            // the body turns gradually. moveDir is unit length, so any tilt past the dead zone
            // moves at full speed.
            var moveDir = Quaternion.Euler(0f, targetAngle, 0f) * Vector3.forward;

            controller.Move(moveDir * movementSpeed * Time.deltaTime);
        }
    }

    private void HandleGravityandJump()
    {
        if (controller.isGrounded && velocityY < 0)
        {
            // A small downward pull keeps the controller touching the ground, because isGrounded
            // reflects only the last Move.
            velocityY = groundedGravity;
        }

        // jumpPressed stays set while airborne, so a press in mid-air triggers a jump on landing.
        if (controller.isGrounded && jumpPressed)
        {
            jumpPressed = false;
            // Uses v = √(2gh). With the defaults, √(3 × 2 × 9.8) ≈ 7.67 units/s.
            velocityY = Mathf.Sqrt(jumpHeight * 2f * gravity);
        }

        velocityY -= gravity * gravityMultiplier * Time.deltaTime;
        controller.Move(Vector3.up * velocityY * Time.deltaTime);
    }

    private bool IsWalking()
    {
        // Dead zone: stick input below 0.1 in length counts as standing still.
        return rawMovement.magnitude >= 0.1f;
    }

    private void OnDisable()
    {
        SetWalkingAnimation(false);
    }

    public void OnJump()
    {
        if (!jumpEnabled) return;
        jumpPressed = true;
    }

    public void OnMove(InputAction.CallbackContext context)
    {
        // The value stays until the next callback, so stopping depends on a callback that delivers
        // a zero vector.
        rawMovement = context.ReadValue<Vector2>();
    }

    public void SetWalkingAnimation(bool walking)
    {
        animator.SetBool("Is Walking", walking);
    }
}
