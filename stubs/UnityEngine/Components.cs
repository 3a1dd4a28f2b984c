// Stand-in for the Unity engine's built-in components (rendering, sound, animation, camera, 2D and 3D
// bodies, colliders, particles): plain state with no simulation, only the members that the game's
// scripts, the start and the tests call. Bodies move only where the scripts move them; AddForce adds
// to a total that can be read back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Pause() => isPlaying = false;

        public void Stop() => isPlaying = false;
    }

    public class Camera : Component
    {
        public float orthographicSize;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => Engine.objects
            .Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 totalForce;

        public void AddForce(Vector2 force) => totalForce += force;
    }

    public class Rigidbody : Component
    {
        public Vector3 totalForce;

        public void AddForce(Vector3 force) => totalForce += force;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public enum ParticleSystemTriggerEventType
    {
        Enter,
        Exit,
    }

    public struct ParticleCollisionEvent
    {
        public Vector3 velocity;
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
        }

        readonly Dictionary<ParticleSystemTriggerEventType, List<Particle>> triggerParticles =
            new Dictionary<ParticleSystemTriggerEventType, List<Particle>>();

        /// <summary>This frame's collisions, by the object hit; the start fills it before the message.</summary>
        public readonly Dictionary<GameObject, List<ParticleCollisionEvent>> collisionEvents =
            new Dictionary<GameObject, List<ParticleCollisionEvent>>();

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public int GetTriggerParticles(ParticleSystemTriggerEventType type, List<Particle> particles) =>
            CopyInto(triggerParticles.GetValueOrDefault(type), particles);

        public void SetTriggerParticles(ParticleSystemTriggerEventType type, List<Particle> particles) =>
            triggerParticles[type] = new List<Particle>(particles);

        public int GetCollisionEvents(GameObject go, List<ParticleCollisionEvent> collisionEvents) =>
            CopyInto(this.collisionEvents.GetValueOrDefault(go), collisionEvents);

        static int CopyInto<T>(List<T> from, List<T> to)
        {
            to.Clear();
            if (from != null) to.AddRange(from);
            return to.Count;
        }
    }
}
