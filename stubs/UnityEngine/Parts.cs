// A stand-in for the Unity engine: bodies, colliders, sound, animation and particles. Nothing is drawn
// or heard: what a player would see or hear is printed as one line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        public Vector3 velocity;
        Vector3 force;

        public void AddForce(Vector3 force)
        {
            this.force = this.force + force;
        }

        // No gravity or ground: y moves only if a force says so.
        internal void Step(float deltaTime)
        {
            velocity = (velocity + force * (deltaTime / mass)) * Math.Max(0, 1 - drag * deltaTime);
            transform.position = transform.position + velocity * deltaTime;
            force = Vector3.zero;
        }
    }

    // A sphere as wide as its object's scale.
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Collision
    {
        public GameObject gameObject;

        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Console.WriteLine("Sound: " + clip.name);
        }
    }

    public class Animator : Component
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetFloat(string name, float value)
        {
            Set(name, value);
        }

        public void SetBool(string name, bool value)
        {
            Set(name, value);
        }

        void Set(string name, object value)
        {
            if (parameters.TryGetValue(name, out var old) && old.Equals(value)) return;
            parameters[name] = value;
            Console.WriteLine("Animation: " + gameObject.name + " " + name + " = " + value);
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Console.WriteLine("Particles: " + gameObject.name);
        }
    }
}
