using UnityEngine;

public class PlayerFireDetect : MonoBehaviour
{
    /// <summary>
    /// State number 2 is passed to PlayerState.ChangeState as the fire state.
    /// </summary>
    private static int fireState = 2;
    void OnTriggerEnter(Collider col)
    {
        // Detects if the player has hit the fire power up.
        if (col.gameObject.tag == "Player")
        {
            // Assumes the Player-tagged collider carries a PlayerState; otherwise this is null.
            PlayerState playerState = col.gameObject.GetComponent<PlayerState>();
            // Changes the state of the player to the fire state
            playerState.ChangeState(PlayerState.state, fireState);
            // Then destory
            Destroy(gameObject);
        }
    }
}
