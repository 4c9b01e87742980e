// Stand-in for the Unity engine's built-in components (box collider, rigidbody, mesh, audio,
// animator, particles) and script attributes. Nothing is drawn or heard; each keeps its state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // One collider kind: an axis-aligned box centred on the transform's position.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public Vector3 position { get => transform.position; set => transform.position = value; }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force * ((mode == ForceMode.Impulse ? 1 : Time.deltaTime) / mass);
        }
    }

    public struct Bounds
    {
        public Vector3 extents;
    }

    public class Mesh
    {
        public Bounds bounds;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Animator : Behaviour
    {
        public string state { get; private set; }

        public void Play(string stateName) => state = stateName;
    }

    public struct ParticleCollisionEvent
    {
        public Component colliderComponent;
    }

    // Its particles reach whatever its object's box overlaps while it plays.
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public int GetCollisionEvents(GameObject other, List<ParticleCollisionEvent> events)
        {
            events.Clear();
            events.Add(new ParticleCollisionEvent { colliderComponent = other.GetComponent<Collider>() });
            return events.Count;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class SerializeField : Attribute { }

    public class TextArea : Attribute { }
}
