// A stand-in for the Unity engine: objects, components and scripts, written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Taken out of the scene at the end of the frame.
        public static void Destroy(GameObject obj)
        {
            Engine.destroyed.Add(obj);
        }

        // An active copy of the prefab in the scene, its components not yet started.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy gets no Awake or OnEnable, which Unity sends during Instantiate.
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components)
            {
                var clone = component.Copy();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();
        internal Scene scene;

        // A new object goes into the active scene; a prefab stays out of it.
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            transform.gameObject = this;
            if (!prefab)
            {
                scene = SceneManager.GetActiveScene();
                scene.objects.Add(this);
            }
        }

        public bool activeInHierarchy => activeSelf && scene != null;
        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (var component in components)
            {
                if (component is T found) return found;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Only active objects of the scene are found.
        public static GameObject Find(string name)
        {
            foreach (var obj in SceneManager.GetActiveScene().objects)
            {
                if (obj.name == name && obj.activeInHierarchy) return obj;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string value)
        {
            return gameObject.CompareTag(value);
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position = position + (relativeTo == Space.World ? translation : rotation * translation);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            rotation = rotation * Quaternion.AngleAxis(angle, axis);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal List<(IEnumerator routine, double wake)> routines = new List<(IEnumerator, double)>();

        // Runs to the first yield at once; the frames go on from there.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Resume(routine);
            return new Coroutine { routine = routine };
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            routines.RemoveAll(waiting => waiting.routine == coroutine.routine);
        }

        internal void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Any yield other than WaitForSeconds is due at once, so a coroutine started in
                // Update resumes later in the same frame, while Unity waits for the next frame.
                routines.Add((routine, Engine.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
            }
        }

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            copy.routines = new List<(IEnumerator, double)>();
            return copy;
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
