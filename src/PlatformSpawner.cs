using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a row of ground pieces laid end to end along x, spawning ahead and destroying the oldest
/// behind.
/// </summary>
public class PlatformSpawner : MonoBehaviour
{
    private GameObject Player;

    public GameObject[] grounds;

    private float groundLength;
    private float spawnPoint;
    private int AmnOfGround = 6; // Amount of plats.
    private float safezone = 10.0f; // This is where the current plat can still see

    private int lastGroundIndex;
    private List<GameObject> activeGrounds;
    private float startTime;

    // Use this for initialization
    void Start()
    {
        activeGrounds = new List<GameObject>();

        // get length of a plat
        groundLength = grounds[0].GetComponent<MeshFilter>().sharedMesh.bounds.extents.x * grounds[0].transform.localScale.x * 2;
        // Shortening the step by 0.05 overlaps neighbours slightly so no seam opens between them.
        groundLength -= .05f;

        Player = GameObject.FindGameObjectWithTag("Player");

        // Spawn the basic, non blocks, initial ground platforms
        for (int x = 0; x < AmnOfGround; x++)
        {
            // Start pieces always use the basic ground, never a random one.
            SpawnGround(0);
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (Player != null)
        {
            // Note: this function only recalls a new plat when the other ones are out of the way
            // Note Note: This means that there can also be no new plat spawn from here if there are objects that can stop this.
            if (Player.transform.position.x - safezone > (spawnPoint - (AmnOfGround * groundLength)))
            {
                SpawnGround();
                // Each spawn pairs with one delayed removal of the oldest piece, keeping the count
                // near six.
                Invoke("RemoveGround", 2);
            }
        }
    }

    // Remove old plat. Is invoked after /x/ seconds in determined functions
    public void RemoveGround()
    {
        Destroy(activeGrounds[0]); // destroy the first one in the list
        activeGrounds.RemoveAt(0);
    }

    // Spawn in new plat. -1 if choose a new random plat
    public void SpawnGround(int groundIndex = -1)
    {
        GameObject ground = null;

        // If -1, spawn from list of ground types and pick a random one, via RandomGroundIndex

        if (groundIndex == -1)
        {
            // Any index other than -1 or 0 leaves ground null and the next line throws.
            ground = Instantiate(grounds[RandomGroundIndex()]);
        }
        // Note: This section is for deliberate non random recalls, such as at the start of the function.
        else if (groundIndex == 0)
        {
            ground = Instantiate(grounds[0]); // Spawn the basic ground if index = 0
        }
        // Default worldPositionStays is true here, unlike the obstacle spawner; the position is
        // overwritten just after anyway.
        ground.transform.SetParent(transform); // keep spawned plats under the spawner
        // spawn new plat at a certain distance away.
        Vector3 spawnPosition = new Vector3(spawnPoint, -.1f, 0);
        ground.transform.position = spawnPosition;
        spawnPoint += groundLength;
        activeGrounds.Add(ground);
    }

    private int RandomGroundIndex()
    {
        if (grounds.Length <= 1) // if there is only one ground type just return 0
            return 0;

        int randomIndex = lastGroundIndex; //Last ground index stores the last used ground type
        // Rerolls until it differs from the previous type, so no ground type repeats
        // consecutively.
        while (randomIndex == lastGroundIndex)
        {
            randomIndex = Random.Range(0, grounds.Length);
        }

        lastGroundIndex = randomIndex;

        return randomIndex;
    }
}
