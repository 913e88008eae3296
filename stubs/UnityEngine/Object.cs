// Stand-in for the Unity engine's object model (not Unity itself): objects, game objects,
// components and the life cycle that PlayerLoop drives in a console process.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        /// <summary>
        /// Only a new, empty GameObject carrying the original's name is made, and the cast gives
        /// null unless T is GameObject. Unity clones the original with its components.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object {
            var copy = new GameObject(original.name);
            copy.transform.parent = parent;
            return copy as T;
        }

        /// <summary>
        /// Destruction happens at once, and only GameObjects are handled, so a component passed in
        /// is left alone. Unity defers destruction to the end of the frame and removes a destroyed
        /// component.
        /// </summary>
        public static void Destroy(Object obj) {
            var go = obj as GameObject;
            if (!go) return;
            foreach (var child in PlayerLoop.objects.Where(o => o.transform.parent == go.transform).ToList()) Destroy(child);
            foreach (var c in go.components.ToList()) {
                if (c.awake) PlayerLoop.Send(c, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
            PlayerLoop.objects.Remove(go);
        }

        public static T[] FindObjectsOfType<T>() where T : Object {
            return PlayerLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            PlayerLoop.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        internal bool activeInHierarchy { get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) {
            activeSelf = value;
            if (value) PlayerLoop.Awaken();
        }

        public T AddComponent<T>() where T : Component, new() {
            var c = new T { gameObject = this };
            var t = c as Transform;
            if (t != null) {
                t.parent = transform.parent;
                t.localPosition = transform.localPosition;
                t.localEulerAngles = transform.localEulerAngles;
                t.localScale = transform.localScale;
                components.Remove(transform);
                transform = t;
            }
            // Public fields left null are filled the way the serializer fills a scene's objects.
            foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                var ft = f.FieldType;
                if (f.GetValue(c) != null) continue;
                if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft == typeof(string)) f.SetValue(c, "");
                else if (ft == typeof(UnityEvent) || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(UnityEvent<>)) f.SetValue(c, Activator.CreateInstance(ft));
            }
            components.Add(c);
            if (activeInHierarchy) PlayerLoop.Awaken();
            return c;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options) {
            foreach (var c in components.ToList()) PlayerLoop.Send(c, methodName, value);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object {
        internal bool awake, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour {
        public Coroutine StartCoroutine(IEnumerator routine) {
            return PlayerLoop.StartCoroutine(this, routine);
        }
    }

    public class ScriptableObject : Object {
    }

    public class Transform : Component {
        private GameObject parentObject;

        public Transform parent {
            get { return parentObject ? parentObject.transform : null; }
            set { parentObject = value ? value.gameObject : null; }
        }
        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        /// <summary>
        /// The parent's rotation and scale are ignored here, unlike Unity, whose world position
        /// applies them.
        /// </summary>
        public Vector3 position { get { return (parent ? parent.position : Vector3.zero) + localPosition; } }

        public Vector3 TransformPoint(Vector3 v) {
            return position + new Vector3(v.x * localScale.x, v.y * localScale.y, v.z * localScale.z);
        }
    }

    public class RectTransform : Transform {
        public Rect rect { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute {
        /// <summary>
        /// Nothing reads this attribute, so AddComponent adds no required components, as Unity
        /// does.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}
