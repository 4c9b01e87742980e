/*
 * Moves the player between three lanes on the z axis and makes it jump, using the keys A, D and W
 * or touch swipes. Each frame, Update reads the height to set grounded and records where a touch
 * starts and ends. Swipes that are quick and long enough go to Swipe, which picks a direction and
 * calls MoveLeft, MoveRight or MoveUp. Each move plays the swipe sound through GameManagerScript,
 * and no input is handled while the game is paused.
 */
using UnityEngine;

public class ballController : MonoBehaviour
{
    private Transform player;
    public float ballSpeed;
    public float moveSpeed;
    public float maxJumpHeight;
    public bool grounded;
    public float groundHeight;
    private float pHeight;
    public float MaxTime;       //swipe var
    public float MinSwipeDist;  //swipe var
    private float StartTime;    //swipe var
    private float EndTime;      //swipe var
    private Vector3 startPos;   //swipe var
    private Vector3 endPos;     //swipe var
    private Rigidbody rb;
    private float SwipeDistance; //swipe var
    private float SwipeTime;    //swipe var
    public AudioSource SwipeSound;



    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }
    void Update()
    {
        // Pausing sets timeScale to 0, but Update still runs, so input is blocked here.
        if (!GameManagerScript.instance.GamePaused)
        {
            pHeight = transform.position.y;

            // The ball counts as grounded only while its y position is below groundHeight.
            grounded = true;
            if (pHeight >= groundHeight)
            {
                grounded = false;
            }
            if (Input.GetKeyDown(KeyCode.A))
            {
                MoveLeft(rb.position.z);

            }
            if (Input.GetKeyDown(KeyCode.D))
            {
                MoveRight(rb.position.z);

            }

            //=================  Android swipe controls ==================================================

           if(Input.touchCount > 0)
           {
                    Touch touch = Input.GetTouch(0);
                    if (touch.phase == TouchPhase.Began)
                    {

                        startPos = touch.position;
                        StartTime = Time.time;
                    }
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        EndTime = Time.time;
                        endPos = touch.position;
                        SwipeTime = EndTime - StartTime;
                        SwipeDistance = (endPos - startPos).magnitude;

                        // Example: with MaxTime 0.5 and MinSwipeDist 50, a 200-pixel drag lasting
                        // 0.3 s counts as a swipe; a slow drag or a short tap does not.
                        if (SwipeTime < MaxTime && SwipeDistance > MinSwipeDist)
                        {
                            if (!GameManagerScript.instance.GamePaused)
                            {
                                Swipe();
                            }
                        }
                        

                   }
                }
            if (Input.GetKeyDown(KeyCode.W))
            {
                if (grounded)
                {
                    GameManagerScript.instance.PlaySwipeMusic();
                    rb.AddForce(new Vector3(0, 25, 0), ForceMode.Impulse);
                    Debug.Log("W is pressed");
                    // If the height read this frame already reaches maxJumpHeight, velocity is
                    // cleared and a large downward force pulls the ball back.
                    if (pHeight >= maxJumpHeight)
                    {

                        rb.velocity = Vector3.zero;
                        rb.AddForce(new Vector3(0, -10000f, 0), ForceMode.Force);


                    }
                }

            }
        }
    }
    //====================  SWIPE  ==========================================================

    void Swipe() {
        GameManagerScript.instance.PlaySwipeMusic();
        Debug.Log("swipe working");
        Vector2 swipe = endPos - startPos;
        //horizontal swipe
        if (Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y))
        {
            if (swipe.x < 0)
            {
                MoveLeft(rb.position.z);
            }
            else if (swipe.x > 0)
            {
                MoveRight(rb.position.z);

            }
        }
        //vertical swipe
        else if (Input.touchCount > 0)
        {
            if (swipe.y > 0)
            {
                if (grounded)
                {
                    MoveUp();
                }
            }
        }
    }

    void MoveUp()
    {
        GameManagerScript.instance.PlaySwipeMusic();
        rb.AddForce(new Vector3(0, 25, 0), ForceMode.Impulse);
        Debug.Log("W is pressed");
        if (pHeight >= maxJumpHeight)
        {

            rb.velocity = Vector3.zero;
            rb.AddForce(new Vector3(0, -10000f, 0), ForceMode.Force);


        }
    }
    void MoveLeft(float playerPos)
    {
        GameManagerScript.instance.PlaySwipeMusic();
        //lane 1-->2
        if (playerPos == 0.0)
        {
            rb.position = new Vector3(rb.position.x, rb.position.y, 3.313f);
        }
        //lane 2-->3
        else if (playerPos <= -3)
        {
            rb.position = new Vector3(rb.position.x, rb.position.y, 0.0f);
        }
    }
    void MoveRight(float playerPos)
    {
        GameManagerScript.instance.PlaySwipeMusic();
        //lane 1-->2
        if (playerPos == 0.0)
        {
            rb.position = new Vector3(rb.position.x, rb.position.y, -3.313f);
        }
        //lane 2-->3
        else if (playerPos >= 3)
        {
            rb.position = new Vector3(rb.position.x, rb.position.y, 0.0f);
        }
    }
}
