// A stand-in for the Unity engine: the scene, its frames, and the small services that src/ calls.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public static class Engine {
        // Every GameObject made since the scene was last emptied.
        internal static readonly List<GameObject> objects = new List<GameObject>();

        // Empties the scene, as loading a new scene does.
        public static void ClearScene () {
            objects.Clear();
            Time.deltaTime = 0;
        }

        // Moves each free body of an active object, then runs Update on each component of each
        // active object. A component added during the frame gets its first Update in the next one.
        public static void RunFrame (float deltaTime) {
            Time.deltaTime = deltaTime;
            foreach (GameObject obj in objects) {
                Rigidbody body = obj.rigidbody;
                if (obj.activeSelf && body != null && !body.isKinematic) {
                    obj.transform.position = obj.transform.position + body.velocity * deltaTime;
                }
            }
            List<Component> components = new List<Component>();
            foreach (GameObject obj in objects) {
                components.AddRange(obj.components);
            }
            foreach (Component component in components) {
                GameObject obj = component.gameObject;
                if (obj.activeSelf && obj.components.Contains(component)) {
                    component.Send("Update");
                }
            }
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
    }

    public static class Random {
        static readonly System.Random generator = new System.Random();

        // The maximum is left out.
        public static int Range (int min, int max) {
            return generator.Next(min, max);
        }
    }

    public static class Debug {
        public static void LogWarning (object message) {
            Console.Error.WriteLine(message);
        }
    }

    // Only marks a field; the stand-in has no inspector.
    public class HideInInspector : Attribute {
    }
}
