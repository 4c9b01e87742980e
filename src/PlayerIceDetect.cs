using UnityEngine;

public class PlayerIceDetect : MonoBehaviour
{
    /// <summary>
    /// State number 0 is passed to PlayerState.ChangeState as the ice state.
    /// </summary>
    private static int iceState = 0;
    void OnTriggerEnter(Collider col)
    {
        // If the ice block detects the player.
        if (col.gameObject.tag == "Player")
        {
            PlayerState playerState = col.gameObject.GetComponent<PlayerState>();
            // chaneg player state to the ice state
            playerState.ChangeState(PlayerState.state, iceState);
            // destroy the block
            Destroy(gameObject);
        }
    }
}
