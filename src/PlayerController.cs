/*
 * Drives a 2D character's slingshot-style jump from touch input, but only while GameController's
 * mode is Jump and the player is not marked dead. Each frame, CheckTouchDrag records the drag path
 * and turns the gap between its first and latest points into newVelocity. On release, Jump applies
 * that velocity to the rigidbody. CheckGround then watches for vertical speed reaching zero to end
 * the jump and trigger the landing animation. ResetPosition puts the player back at curPos, or at
 * posStart after game over, and clears all jump and drag state. It reads and writes shared flags
 * on GameController.Instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private Rigidbody2D rb;
    private Animator anim;

    /// <summary>
    /// Multiplier on the vertical part of the launch velocity for touch input.
    /// </summary>
    public float power = 3.0f;
    private float targetY;
    private float targetX;

    private bool isJumping;
    private bool canDrag;
    private bool isGameOver;

    public AudioSource pulling;
    public AudioSource jump;

    [SerializeField]
    private Vector2 posStart;
    /// <summary>
    /// Respawn point used by ResetPosition when the game is not over. It is refreshed to the
    /// player's position on every moved or held touch frame while dragging.
    /// </summary>
    private Vector2 curPos;
    [SerializeField]
    private int lifes = 3;

    /// <summary>
    /// World positions of the current drag: index 0 is where the drag began and the last entry is
    /// the latest finger position, so launch values come from the gap between them.
    /// </summary>
    private List<Vector2> touchList = new List<Vector2>();
    public Vector2 newVelocity = new Vector2();
    public Vector2 newTarget = new Vector2();
    /// <summary>
    /// While true, Update skips all input and ground checks; ResetPosition sets it back to false.
    /// </summary>
    private bool playerDied = false;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponentInChildren<Animator>();
        posStart = curPos = transform.position;

        // Looping keeps the drag sound going until a release calls Stop.
        pulling.loop = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (playerDied == false)
        {
            if (GameController.Instance.mode == GAME_MODE.Jump)
            {
                CheckTouchDrag();
               
                // Runs after input so a launch made this frame is checked in the same frame: a
                // release with zero velocity leaves y at 0 and is counted as landed at once.
                CheckGround();

                anim.SetBool("playerjump", isJumping);
            }
        }
    }

    /// <summary>
    /// Mouse counterpart of CheckTouchDrag, with its own start, drag and release steps; it sets the
    /// horizontal velocity as targetX minus the player's current x.
    /// </summary>
    void CheckClickDrag()
    {
        //Dragging
        if (Input.GetMouseButton(0))
        {
            Vector2 touchPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
            RaycastHit2D myTouch = Physics2D.Raycast(touchPos, -Vector2.up);

            //check the player is pressed
            if (canDrag == false)
            {
                if (myTouch.collider != null)
                {
                    if (myTouch.collider.tag == "Player")
                    {
                        if (!isJumping)
                        {
                            canDrag = true;
                        }
                    }
                }
            }

            
            // Player is being dragged
            if (canDrag)
            {
                if (pulling.isPlaying == false)
                {
                    pulling.Play();
                }
                Vector3 currentPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
                touchList.Add(currentPos);

                float distancex = touchList[0].x - touchList[touchList.Count - 1].x;
                float distancey = touchList[0].y - touchList[touchList.Count - 1].y;

                bool checkD = false;

                checkD = touchList[0].x < touchList[touchList.Count - 1].x;
                if (checkD)
                {
                    if (Vector2.Distance(touchList[0], touchList[touchList.Count - 1]) >= 2.5f)
                    {
                        if (touchList[0].x > touchList[touchList.Count - 1].x)
                        {
                            targetX = distancex * 5.0f;
                        }

                        if (touchList[0].y > touchList[touchList.Count - 1].y)
                        {
                            targetY = distancey;
                        }
                    }
                }
                //Calculate force and position
                float velocityX = targetX - transform.position.x;
                newVelocity = new Vector2(velocityX, targetY * 5.0f);
                newTarget = new Vector2(targetX, targetY);
            }
        }

        //Release
        if (Input.GetMouseButtonUp(0))
        {
            canDrag = false;
            // Jump reads newVelocity, so it must run before the fields are cleared below.
            Jump();
            touchList = new List<Vector2>();
            newTarget = newVelocity = Vector2.zero;
            targetX = targetY = 0.0f;
            pulling.Stop();
        }
    }

    void CheckTouchDrag()
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch is read. A drag starts only in the frame that touch begins on a
            // collider tagged Player or PlayerController, found by a downward raycast from the
            // touch point, and only while not mid-jump.
            Touch touch = Input.GetTouch(0);
            Vector2 touchPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position).x, Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position).y);
            RaycastHit2D myTouch = Physics2D.Raycast(touchPos, -Vector2.up);

            //check the player is pressed
            if (canDrag == false)
            {
                if (myTouch.collider != null)
                {
                    if (myTouch.collider.tag == "PlayerController" || myTouch.collider.tag == "Player")
                    {
                        if (!isJumping)
                        {
                            if(touch.phase == TouchPhase.Began)
                            {
                                canDrag = true;
                            }
                        }
                    }
                }
            }

            //Touch Control
            if (canDrag)
            {
                if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                {
                    curPos = transform.position;

                    if (pulling.isPlaying == false)
                    {
                        pulling.Play();
                    }
                    // A depth of 10 is passed to the screen-to-world conversion; only x and y are
                    // kept when the point is stored.
                    Vector3 currentPos = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 10));
                    touchList.Add(currentPos);

                    float distancex = touchList[0].x - touchList[touchList.Count - 1].x;
                    float distancey = touchList[0].y - touchList[touchList.Count - 1].y;

                    bool checkD = false;
                    // A launch is only computed when the finger is left of where the drag started.
                    // Example: start (0,0), now (-2,-2) gives a distance of about 2.83, targetX
                    // 2*5=10 and targetY 2, so newVelocity is (10, 6) with power 3; pulling
                    // down-left throws the player up-right.
                    checkD = touchList[0].x > touchList[touchList.Count - 1].x;
                    if (checkD)
                    {
                        // Below 2.5 units, newVelocity keeps whatever it held from the last frame
                        // that passed this check.
                        if (Vector2.Distance(touchList[0], touchList[touchList.Count - 1]) >= 2.5f)
                        {
                            if (touchList[0].x > touchList[touchList.Count - 1].x)
                            {
                                targetX = distancex * 5.0f;
                            }
                            else
                            {
                                targetX = targetY = 0;
                                newTarget = newVelocity = Vector2.zero;
                            }

                            if (touchList[0].y > touchList[touchList.Count - 1].y)
                            {
                                targetY = distancey;
                            }
                            else
                            {
                                // Dragging up or level wipes both axes, so the launch computed
                                // below becomes zero.
                                targetX = targetY = 0;
                                newTarget = newVelocity = Vector2.zero;
                            }

                            newVelocity = new Vector2(targetX, targetY * power);
                            newTarget = new Vector2(targetX, targetY);
                        }
                    }
                    // Moving back to, or right of, the start point cancels any launch built so
                    // far.
                    if (checkD == false)
                    {
                        newTarget = newVelocity = Vector2.zero;
                        targetX = targetY = 0;
                    }
                }
                else if (canDrag && touch.phase == TouchPhase.Ended)
                {
                    // Release order: stop the sound, launch with the current newVelocity, then
                    // clear the path and velocity for the next drag.
                    canDrag = false;
                    pulling.Stop();
                    Jump();
                    touchList = new List<Vector2>();
                    newTarget = newVelocity = Vector2.zero;
                }
            }
        }
    }

    /// <summary>
    /// Marks the game's first jump, sets the rigidbody velocity directly to newVelocity, and clears
    /// the targets so the next drag starts from zero.
    /// </summary>
    void Jump()
    {
        if (!GameController.Instance.firstJump)
        {
            GameController.Instance.firstJump = true;
        }
        isJumping = true;
        rb.velocity = newVelocity;
        jump.Play();
        targetX = targetY = 0;
    }
    void CheckGround()
    {
        // Landing is taken as the moment vertical speed is exactly zero after a launch; the
        // velocity is then stopped and the landing trigger fired.
        if (rb.velocity.y == 0 && isJumping)
        {
            rb.velocity = Vector2.zero;
            isJumping = false;
            jump.Stop();

            anim.SetTrigger("landing");
        }
    }

    /// <summary>
    /// On game over the player returns to the spawn point with three lives; otherwise to curPos,
    /// the last spot dragged from. Either way, jump and drag state is cleared so input works again.
    /// </summary>
    public void ResetPosition()
    {
        if (GameController.Instance.isGameOver)
        {
            transform.position = posStart;
            lifes = 3;
        }
        else
        {
            transform.position = curPos;

        }
        anim.SetTrigger("landing");
        isJumping = false;
        jump.Stop();
        canDrag = false;
        playerDied = false;
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Platform" && isJumping == false)
        {
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        // Leaving a trigger tagged Fall counts as falling off and respawns the player, unless the
        // game is already over.
        if (other.tag == "Fall" && GameController.Instance.isGameOver == false)
        {
            ResetPosition();
        }
    }

}
