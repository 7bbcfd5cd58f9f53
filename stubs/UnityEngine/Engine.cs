// A stand-in for the Unity engine: the host runs its frames here, with plain physics steps of 0.02 s.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static double time, fixedTime;
        const float fixedDeltaTime = 0.02f;
        internal static List<GameObject> destroyed = new List<GameObject>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // New scripts start; each physics step due runs FixedUpdate, then moves and touches; scripts
        // update, coroutines go on, destroyed objects leave.
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            foreach (var script in Scripts())
            {
                if (script.started) continue;
                script.started = true;
                Send(script, "Start");
            }
            while (fixedTime + fixedDeltaTime <= time + 1e-6)
            {
                fixedTime += fixedDeltaTime;
                foreach (var script in Scripts())
                {
                    Send(script, "FixedUpdate");
                }
                Physics(fixedDeltaTime);
            }
            foreach (var script in Scripts())
            {
                // The list is built anew here, so a copy made during this frame's physics gets
                // Update before its Start, which Unity never does.
                Send(script, "Update");
            }
            foreach (var script in Scripts())
            {
                foreach (var waiting in script.routines.ToArray())
                {
                    // A coroutine of an inactive object waits here and resumes once the object is
                    // active again; Unity stops the coroutines of a deactivated object.
                    if (time < waiting.wake || !script.gameObject.activeInHierarchy) continue;
                    script.routines.Remove(waiting);
                    script.Resume(waiting.routine);
                }
            }
            foreach (var obj in destroyed)
            {
                obj.scene?.objects.Remove(obj);
                obj.scene = null;
            }
            destroyed.Clear();
        }

        static void Physics(float deltaTime)
        {
            var colliders = new List<Collider>();
            foreach (var obj in Active())
            {
                obj.GetComponent<Rigidbody>()?.Step(deltaTime);
                var collider = obj.GetComponent<Collider>();
                if (collider != null) colliders.Add(collider);
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    var reach = (a.transform.localScale.x + b.transform.localScale.x) / 2;
                    // Colliders closer than half their summed x scales get enter messages here
                    // with or without a Rigidbody; Unity needs one on either object and uses each
                    // collider's real shape.
                    if ((a.transform.position - b.transform.position).magnitude >= reach) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendAll(a.gameObject, "OnTriggerEnter", b);
                        SendAll(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        SendAll(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
                        SendAll(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
                    }
                }
            }
            touching = now;
        }

        static List<GameObject> Active()
        {
            return SceneManager.GetActiveScene().objects.FindAll(obj => obj.activeInHierarchy);
        }

        static List<MonoBehaviour> Scripts()
        {
            var scripts = new List<MonoBehaviour>();
            foreach (var obj in Active())
            {
                foreach (var component in obj.components)
                {
                    if (component is MonoBehaviour script) scripts.Add(script);
                }
            }
            return scripts;
        }

        static void SendAll(GameObject obj, string message, object argument)
        {
            foreach (var component in obj.components.ToArray())
            {
                if (component is MonoBehaviour script) Send(script, message, argument);
            }
        }

        // The engine calls a script's messages by name, private ones included.
        static void Send(MonoBehaviour script, string message, params object[] arguments)
        {
            var method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }
}
