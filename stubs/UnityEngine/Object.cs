// Stand-in for the Unity engine's scene objects: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. Only the members that the game's scripts and the example call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : IsNull(this) && o == null;
        public override int GetHashCode() => base.GetHashCode();

        internal Object Copy() => (Object)MemberwiseClone();

        public static GameObject Instantiate(GameObject original)
        {
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
            clone.transform.position = original.transform.position;
            clone.transform.localScale = original.transform.localScale;
            // Copies here are shallow (MemberwiseClone, so reference fields stay shared) and child
            // objects are not cloned; Unity clones the whole hierarchy and remaps references
            // inside it.
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)c.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            return clone;
        }

        public static void Destroy(Object o)
        {
            // Takes effect at once here; Unity destroys at the end of the current frame.
            o.destroyed = true;
            if (o is GameObject go)
            {
                go.components.ForEach(c => c.destroyed = true);
            }
        }

        public static void DontDestroyOnLoad(Object o)
        {
            ((GameObject)o).keep = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.Live<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool keep;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        // A new object lands in the scene, as in Unity; the host takes prefabs out with Engine.Prefab.
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault(c => !c.destroyed);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy && !g.destroyed);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Transform parent;

        public void SetParent(Transform p) => parent = p;
        /// <summary>
        /// worldPositionStays is ignored and the position never changes, which matches Unity only
        /// for true; with false Unity keeps the local position instead.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays) => parent = p;
    }
}
