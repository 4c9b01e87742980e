// Stand-in for the Unity engine's player loop, and the host's side of it: the host registers its
// scenes, boots one and steps frames. A frame runs Awake and Start, Update, physics (a box collider,
// a rigidbody held up by solid boxes, trigger and particle messages), due Invokes and coroutines,
// then drops destroyed objects and loads a requested scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static int scene { get; private set; }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static int pendingScene = -1;
        static int frame;

        // Takes a host-built object out of the scene, as a prefab: it gets no frames and no physics.
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            return go;
        }

        // Starts the program afresh: nothing kept from before, time at zero and running.
        public static void Boot(int index)
        {
            objects.ForEach(Object.Destroy);
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Load(index);
        }

        static void Load(int index)
        {
            scene = index;
            pendingScene = -1;
            scenes[index]();
        }

        public static void Step(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = Live<MonoBehaviour>();
            // Awake runs at the next Step, in the same frame as Start, rather than as soon as the
            // object is created, as Unity does on Instantiate.
            foreach (var b in live.Where(b => !b.awoken && !b.destroyed))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (var b in live.Where(b => b.enabled && !b.started && !b.destroyed))
            {
                b.started = true;
                if (Call(b, "Start") is IEnumerator routine)
                {
                    Run(b, routine);
                }
            }
            foreach (var b in live.Where(b => b.enabled && !b.destroyed))
            {
                Call(b, "Update");
            }
            Physics();
            foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.target) Call(i.target, i.method);
            }
            foreach (var c in coroutines.Where(c => c.frame < frame && c.due <= Time.time).ToList())
            {
                coroutines.Remove(c);
                if (c.owner) Run(c.owner, c.routine);
            }
            Input.keys.Clear();
            Input.touches.Clear();
            if (pendingScene >= 0) objects.Where(g => !g.keep).ToList().ForEach(Object.Destroy);
            objects.RemoveAll(g => g.destroyed);
            if (pendingScene >= 0) Load(pendingScene);
        }

        internal static List<T> Live<T>()
        {
            return objects.Where(g => g.activeInHierarchy && !g.destroyed).SelectMany(g => g.components).OfType<T>().ToList();
        }

        // A coroutine runs to its next yield: null waits a frame, WaitForSeconds waits scaled time.
        static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0), frame));
            }
        }

        // Messages reach private methods too, by name, as in Unity; an error is logged and the frame goes on.
        static object Call(Component target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
                return null;
            }
        }

        static void Send(GameObject go, string method, object arg)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList().Where(b => !b.destroyed))
            {
                Call(b, method, arg);
            }
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) * 0.5f;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }

        static void Physics()
        {
            float dt = Time.deltaTime;
            var cols = Live<Collider>();
            foreach (var rb in Live<Rigidbody>())
            {
                rb.velocity.y -= 9.81f * dt;
                rb.position += rb.velocity * dt;
                var box = rb.GetComponent<Collider>();
                foreach (var c in cols.Where(c => box != null && c.gameObject != rb.gameObject && !c.isTrigger && Overlap(box, c)))
                {
                    // A rigidbody overlapping any solid box is set on top of it, unlike Unity,
                    // which pushes it out along the shortest way in any direction.
                    rb.position = new Vector3(rb.position.x, c.transform.position.y + (c.size.y + box.size.y) / 2, rb.position.z);
                    rb.velocity.y = Math.Max(rb.velocity.y, 0);
                }
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    // Trigger messages need no rigidbody here, unlike Unity, which needs one on
                    // either object, and only OnTriggerEnter is sent, never OnTriggerStay or
                    // OnTriggerExit.
                    if ((a.isTrigger || b.isTrigger) && !a.destroyed && !b.destroyed && a.gameObject != b.gameObject && Overlap(a, b) && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        Send(a.gameObject, "OnTriggerEnter", b);
                        Send(b.gameObject, "OnTriggerEnter", a);
                    }
                }
            }
            touching = now;
            foreach (var ps in Live<ParticleSystem>().Where(p => p.isPlaying))
            {
                var box = ps.GetComponent<Collider>();
                foreach (var c in cols.Where(c => box != null && c.gameObject != ps.gameObject && Overlap(box, c)))
                {
                    // The message goes only to the particle system's object, with each overlapping
                    // box counted as a hit; Unity also sends it to the object whose collider the
                    // particles hit.
                    Send(ps.gameObject, "OnParticleCollision", c.gameObject);
                }
            }
        }
    }
}
