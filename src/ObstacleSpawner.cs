using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a rolling queue of obstacles ahead of the player along x, oldest first, so removal always
/// takes index 0.
/// </summary>
public class ObstacleSpawner : MonoBehaviour
{
    private GameObject Player;
    public GameObject[] Obstacles;


    private int lastObstacleIndex;
    private List<GameObject> activeObstacles;

    private float spawnPoint = 20.0f;
    private int AmnOfObs = 5; // Amount of obstacles.
    private float distBetObs = 35.0f; // distance between obstacles

    private int randomIndex;
    float StartTime;
    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        StartTime = Time.time;
        activeObstacles = new List<GameObject>();

        // Three obstacles are placed at start; with a 20 start point and lengths of 2 to 9 plus 35
        // spacing, the third lands somewhere between x=96 and x=117.
        SpawnObstacle(-1);
        SpawnObstacle(-1);
        SpawnObstacle(-1);
    }

    // Update is called once per frame
    void Update()
    {
        if (Player != null)
        {
            // only remove obstacles after spawning
            if (Player.transform.position.x > spawnPoint - (AmnOfObs * distBetObs))
            {
                // Measured from this spawner's Start, so each run ramps up afresh.
                if (Time.time - StartTime > 10.0f) // after 10 seconds
                {
                    // slight increment in distBetObs at certain levels
                    distBetObs = UnityEngine.Random.Range(35.0f, 40.0f);
                }

                // Checked after the 10 second rule so that past 30 seconds this range overrides
                // it.
                if (Time.time - StartTime > 30.0f) // after 30 seconds
                {
                    distBetObs = UnityEngine.Random.Range(40.0f, 50.0f);
                }

                SpawnObstacle(-1);
                // Each spawn schedules exactly one removal six seconds later, keeping spawns and
                // removals paired; an empty list at that point would throw.
                Invoke("RemoveObstacle", 6.0f);
            }
        }
    }

    public void RemoveObstacle()
    {
        Destroy(activeObstacles[0]);
        activeObstacles.RemoveAt(0);
    }

    private void SpawnObstacle(int obstacleIndex = -1)
    {
        GameObject obstacle = null;
        // -1 is a random obstacle
        if (obstacleIndex == -1)
        {
            obstacle = Instantiate(Obstacles[RandomObstacleIndex()]);
        }
        // 0 is the first obstacle in the list
        else if (obstacleIndex == 0)

        {
            obstacle = Instantiate(Obstacles[0]);
        }
        // Random.Range with ints excludes the upper bound, so the gap is 2 to 9.
        int length = UnityEngine.Random.Range(2, 10); // how far it is spawned up from the last obstacle in the x Direction
        float zPosition = UnityEngine.Random.Range(0.0f, 6.0f);

        // Splits the 0 to 6 roll into three equal bands, one per lane: centre, +3.3 and -3.3.
        if (zPosition < 2.0f)
        {
            zPosition = 0.0f;
        }
        else if (zPosition < 4.0f)
        {
            zPosition = 3.3f;
        }
        else { zPosition = -3.3f; }

        // worldPositionStays is false, so the position set next is applied after parenting.
        obstacle.transform.SetParent(transform, false);
        // The random gap is added before placement and the fixed spacing after, so each obstacle
        // sits gap units past the previous reserved distance.
        spawnPoint += length;
        obstacle.transform.position = new Vector3(spawnPoint, 2.75f, zPosition);
        spawnPoint += distBetObs;
        activeObstacles.Add(obstacle);
    }

    private void CalcObs(float zPos)
    {
        if (randomIndex == 1)
        {
            UnityEngine.Debug.Log("fire found");
        }
        else if (randomIndex == 2)
        {
            UnityEngine.Debug.Log("f2 found");
        }
    }

    private int RandomObstacleIndex()
    {
        // Guards the reroll loop below, which could never exit with a single type.
        if(Obstacles.Length <= 1) // only one obstacle type, nothing to choose from
        {
            return 0;
        }

        randomIndex = lastObstacleIndex;
        // Rerolls until the type differs from the last one, so the same obstacle never appears
        // twice in a row.
        while( randomIndex == lastObstacleIndex)
        {
            randomIndex = UnityEngine.Random.Range(0, Obstacles.Length);
        }

        lastObstacleIndex = randomIndex;

        return randomIndex;
    }
}
