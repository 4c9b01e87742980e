using UnityEngine;

/// <summary>
/// Pushes the player forward each frame while alive and decides between revive offer and game over
/// once gameOverBool is set.
/// </summary>
public class PlayerMotor : MonoBehaviour
{
    private Rigidbody rb;
    public bool gameOverBool;
    public bool usingPowerUp;

    public float movementRate;
    public float dieHeight;
    public float MaxMovementRate;

    private float score;
    float StartTime;
    float currentTime;

    private int deathCounter;

    // Awake before Start function
    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }
    // Start is called before the first frame update
    void Start()
    {
        StartTime = Time.time;
        deathCounter = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (!gameOverBool)
        {

            // Measured from this object's Start, so it resets per run unlike raw Time.time.
            currentTime = Time.time - StartTime; // calc current time after first few frames
            // Calculate current amount of time player has been alive, and push the player forward while below the speed limits.

            // if < 10 m/s then the game has the first bump in acceleration
            if (rb.velocity.x < 10.0f)
            {
                // Impulse scaled by deltaTime gives frame-rate independent acceleration; every
                // band below 35 m/s applies the same push.
                rb.AddForce(new Vector3(movementRate * Time.deltaTime, 0, 0), ForceMode.Impulse);
            }
            else if (rb.velocity.x <= 20.0f)
            {
                rb.AddForce(new Vector3(movementRate * Time.deltaTime, 0, 0), ForceMode.Impulse);
            }
            // else if <= 25 m/s then the game has a bump in speed but the still below max speed
            else if (rb.velocity.x <= 25.0f)
            {
                rb.AddForce(new Vector3(movementRate * Time.deltaTime, 0, 0), ForceMode.Impulse);

            }
            else if (rb.velocity.x <= 30.0f)
            {
                rb.AddForce(new Vector3(movementRate * Time.deltaTime, 0, 0), ForceMode.Impulse);

            }
            else if (rb.velocity.x <= 35.0f)
            {
                rb.AddForce(new Vector3(movementRate * Time.deltaTime, 0, 0), ForceMode.Impulse);

            }
            // after 60 seconds the game can increase speed up to its max of 40 m/s
            else if (currentTime > 60.0f)
            {
                if (rb.velocity.x <= 40.0f)
                {
                    rb.AddForce(new Vector3(movementRate * Time.deltaTime, 0, 0), ForceMode.Impulse);
                }
            }
            ScoreManager.instance.IncScore();

        }

        // If the game is over after 12 seconds and there is internet, offer a revive; otherwise just die
        else if (currentTime > 12.0f && Application.internetReachability != NetworkReachability.NotReachable)
        {

            // this is a setup to make only one "Death" then when player dies they can obviously die again, or click either the continue or no continue button
            if (deathCounter == 0)
            {
                GetComponent<PlayerState>().Revive();
            }
            deathCounter += 1;

        }
        else
        {
            Die();
        }

    }
    private void Die()
    {
        GetComponent<PlayerState>().GameOver();
    }
}
