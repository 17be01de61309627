using UnityEngine;

/// <summary>
/// Moves the player by input and turns it to face the mouse on the floor.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    public float speed = 6f;                                // The speed that the player will move at.

    public Animator anim;                                   // Reference to the player's animator

    private Vector3 movement;                               // The vector to store the direction of the player's movement.
    private Rigidbody playerRigidbody;                      // Reference to the player's rigidbody.
    /// <summary>
    /// Raycasts for turning hit only the Floor layer.
    /// </summary>
    private int floorMask;                                  // A layer mask so that a ray can be cast just at gameobjects on the floor layer.
    private float camRayLength = 100f;                      // The length of the ray from the camera into the scene.


    void Awake()
    {
        // Create a layer mask for the floor layer.
        floorMask = LayerMask.GetMask("Floor");

        anim = GetComponent<Animator>();

        // Set up references.
        playerRigidbody = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Runs in FixedUpdate because it moves a Rigidbody.
    /// </summary>
    void FixedUpdate ()
    {
        // Store the input axes.
        float h = Input.GetAxisRaw ("Horizontal");
        float v = Input.GetAxisRaw ("Vertical");


        // Move the player around the scene.
        Move (h, v);

        // Turn the player to face the mouse cursor.
        Turning ();

        // Animate the player.
        Animating (h, v);
    }

    void Move (float h, float v)
    {
        // Set the movement vector based on the axis input.
        movement.Set (h, 0f, v);

        // Dividing by timeScale keeps player speed normal in slow motion, e.g. at 0.5 the step
        // doubles.
        if (PowerUps.slowMo == true)
        {
            movement = (movement.normalized * speed * Time.deltaTime / Time.timeScale);
        }

        // Speed boost is 1.5 times and overrides slow motion when both are on. It also divides by
        // timeScale, so it is also immune to slow motion.
        if (PowerUps.speed == true)
        {
            movement = (movement.normalized * (speed * 1.5f) * Time.deltaTime / Time.timeScale);
        }

        // Normalized, so diagonal input is not faster than straight input.
        if (PowerUps.slowMo == false && PowerUps.speed == false)
        {
            movement = (movement.normalized * speed * Time.deltaTime);
        }

        // Move the player to it's current position plus the movement.
        playerRigidbody.MovePosition (transform.position + movement);
    }

    void Turning ()
    {
        // While paused the player does not turn to the mouse.
        if (PauseMenu.paused == false)
        {
            // Create a ray from the mouse cursor on screen in the direction of the camera.
            Ray camRay = Camera.main.ScreenPointToRay(Input.mousePosition);

            // Create a RaycastHit variable to store information about what was hit by the ray.
            RaycastHit floorHit;

            // Perform the raycast and if it hits something on the floor layer...
            if (Physics.Raycast(camRay, out floorHit, camRayLength, floorMask))
            {
                // Create a vector from the player to the point on the floor the raycast from the mouse hit.
                Vector3 playerToMouse = floorHit.point - transform.position;

                // Ensure the vector is entirely along the floor plane.
                playerToMouse.y = 0f;

                // Create a quaternion (rotation) based on looking down the vector from the player to the mouse.
                Quaternion newRotation = Quaternion.LookRotation(playerToMouse);

                // Set the player's rotation to this new rotation.
                playerRigidbody.MoveRotation(newRotation);
            }
        }
    }

    void Animating(float h, float v)
    {
        // Create a boolean that is true if either of the input axes is non-zero.
        bool walking = h != 0f || v != 0f;

        // Tell the animator whether or not the player is walking.
        anim.SetBool("IsWalking", walking);
    }
}
