// A stand-in for the Unity engine: objects, components and the lifecycle that src/ relies on.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        // Copies a GameObject with a copy of each component. The copy runs no Awake: it wakes at its
        // first SetActive(true).
        public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name);
            copy.activeSelf = source.activeSelf;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in source.components) {
                Component twin = (Component)component.MemberwiseClone();
                twin.awake = false;
                twin.gameObject = copy;
                copy.components.Add(twin);
            }
            return copy;
        }

        // Takes a component off its object; it gets no later Update.
        public static void Destroy (Component component) {
            component.gameObject.components.Remove(component);
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();

        public GameObject (string name) {
            this.name = name;
            activeSelf = true;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; internal set; }

        // The engine's old shortcut for GetComponent<Rigidbody>().
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        // Wakes, in the order they were added, the components that have not woken yet.
        public void SetActive (bool value) {
            activeSelf = value;
            if (value) {
                foreach (Component component in components.ToArray()) {
                    component.Wake();
                }
            }
        }

        public T AddComponent<T> () where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf) {
                component.Wake();
            }
            return component;
        }

        public T GetComponent<T> () where T : Component {
            foreach (Component component in components) {
                if (component is T found) {
                    return found;
                }
            }
            return null;
        }
    }

    public class Component : Object {
        internal bool awake;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T> () where T : Component {
            return gameObject.GetComponent<T>();
        }

        internal void Wake () {
            if (!awake) {
                awake = true;
                Send("Awake");
            }
        }

        // Calls the script's own Awake or Update, where it has one.
        internal void Send (string message) {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
    }

    public class MonoBehaviour : Component {
    }

    public class Rigidbody : Component {
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        // One fixed physics step of 0.02 s on a body of mass 1.
        public void AddForce (Vector3 force) {
            velocity = velocity + force * 0.02f;
        }
    }
}
