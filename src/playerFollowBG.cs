using UnityEngine;

public class playerFollowBG : MonoBehaviour
{
    private Transform player;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (player != null)
        {
            // Follows only the player's x; y and z are pinned to zero so the background never
            // tilts or drifts sideways.
            transform.position = new Vector3(player.position.x, 0, 0);
        }
    }
}
