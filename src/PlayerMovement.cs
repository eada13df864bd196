/*
 * Moves the player in four directions from InputManager's axes and drives its animator. Update
 * turns input into movement, letting whichever axis took control first keep it so diagonals are
 * ignored, and sets animator parameters. FixedUpdate applies the movement with
 * Rigidbody2D.MovePosition. HaltPlayer is a shared counter that other scripts raise and lower, and
 * any nonzero value stops motion.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public static int HaltPlayer;
    public static bool HaltPlayerMove;
    
    public float moveSpeed = 5f;
    public Vector2 StartDirection;
    
    [HideInInspector]public Rigidbody2D rb;
    [HideInInspector]public Vector2 movement;
    private bool isYMoving;
    private bool isXMoving;
    
    [HideInInspector]public Animator animator;

    private Vector3 LastPos;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        animator.SetFloat("lasthorizontal", StartDirection.x);
        animator.SetFloat("lastvertical", StartDirection.y);
    }
    
    void Update()
    {

        float horizontal = InputManager.PlayerMoveX;
        float vertical = InputManager.PlayerMoveY;

        // Rounding snaps an axis to -1, 0 or 1, for example 0.4 to 0 and 0.6 to 1; the !isYMoving
        // check keeps a vertical move in control.
        if (Mathf.Round(horizontal) != 0 && !isYMoving)
        {
            movement.x = Mathf.Round(horizontal);
            movement.y = 0;
            isXMoving = true;
            isYMoving = false;
            
        } 
        if (Mathf.Round(vertical) != 0 && !isXMoving)
        {
            movement.y = Mathf.Round(vertical);
            movement.x = 0;
            isYMoving = true;
            isXMoving = false;
            
        } 
        // Releasing an axis clears its lock, so the other held axis can take over on the next
        // frame.
        if (Mathf.Round(vertical) == 0)
        {
            isYMoving = false;
            movement.y = 0;
        }
        if (Mathf.Round(horizontal) == 0)
        {
            isXMoving = false;
            movement.x = 0;
        }

        // LastPos is recorded in FixedUpdate before moving; when the position is unchanged, as
        // when blocked or halted, the walk animation stops and the remaining parameters keep their
        // values.
        if (transform.position - LastPos == Vector3.zero)
        {
            animator.SetFloat("speed", 0);
            return;
        }
        
        if (PauseGame.GamePaused || HaltPlayer != 0) return;
        
        animator.SetFloat("horizontal", movement.x);
        animator.SetFloat("vertical", movement.y);
        animator.SetFloat("speed", movement.sqrMagnitude);
        
        // The facing direction is stored only while moving, so an idle player keeps facing the
        // last direction walked.
        if(movement.x > 0.01f || movement.x < -0.01f || movement.y > 0.01f || movement.y < -0.01f)
        {
        animator.SetFloat("lasthorizontal", movement.x);
        animator.SetFloat("lastvertical", movement.y);
        }
    }

    void FixedUpdate()
    {
        LastPos = transform.position;
        if (HaltPlayer != 0)
        {
            animator.SetFloat("speed", 0);
            return;
        }
        // Movement is unit length on one axis, so with speed 5 and a 0.02 s step the body moves
        // 0.1 units.
        rb.MovePosition(rb.position + movement * moveSpeed * Time.fixedDeltaTime);
    }
}
