using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example afresh, with PlayerPrefs in a file of its own, and reads what it prints.
public abstract class Scenes
{
    protected readonly StringWriter output = new StringWriter();

    protected Scenes()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        Application.quitting = false;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Advertisement.result = ShowResult.Finished;
        Console.SetOut(output);
        Program.Start();
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands)
        {
            Program.Run(command);
        }
    }

    protected static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    protected static Vector3 Ball => Player.transform.position;
    protected static T Find<T>() where T : Component => Object.FindObjectsOfType<T>().First();
    protected static bool Visible(string name) => Object.FindObjectsOfType<Transform>().Any(t => t.gameObject.name == name);

    // Starts a run; a calm one has no spawned obstacles or pickups, only those a test places.
    protected static void Play(bool calm = true)
    {
        Run("click play0", "wait 1");
        if (calm)
        {
            Find<ObstacleSpawner>().enabled = false;
            Object.FindObjectsOfType<Collider>().Where(c => c.isTrigger).ToList().ForEach(c => Object.Destroy(c.gameObject));
        }
    }

    // Puts a copy of a spawner prefab (0 wall, 1 coin, 2 fire, 3 ice, 4 immune) ahead of the ball, in
    // its lane, and rolls into it.
    protected static void Hit(int kind, string wait = "wait 1.5")
    {
        var thing = Object.Instantiate(Find<ObstacleSpawner>().Obstacles[kind]);
        thing.transform.position = new Vector3(Ball.x + 3, 2.75f, Ball.z);
        Run(wait);
    }
}
