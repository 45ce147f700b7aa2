// Stand-in for the Unity engine's scene objects (Unity is the host program and is not rebuilt):
// game objects with their components, a transform tree, MonoBehaviour and the field attributes.
// Nothing is drawn; objects only keep what the game's code sets and asks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;
        /// <summary>
        /// A copy of the component's game object, with a copy of each of its components, placed under the parent.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            if (original is not Component component)
                return original;
            var obj = new GameObject(component.gameObject.name);
            obj.transform.parent = parent;
            obj.transform.position = position;
            T copy = null;
            foreach (var source in component.gameObject.components.Where(c => c is not Transform))
            {
                var clone = (Component)source.MemberwiseClone();
                clone.gameObject = obj;
                obj.components.Add(clone);
                if (source == component)
                    copy = (T)(Object)clone;
            }
            return copy;
        }
        public static void Destroy(Object obj) => obj.destroyed = true;
        bool destroyed;
    }

    public class GameObject : Object
    {
        public GameObject(string name = null)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
        }
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Calls the method of that name on each component that has one, as the host calls Awake, Start and Update.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var component in components.ToArray())
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(component, null);
        }
        public T[] GetComponentsInChildren<T>() => transform.GetComponentsInChildren<T>();
        internal readonly List<Component> components = new List<Component>();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }
        public T[] GetComponentsInChildren<T>() => transform.selfAndDescendants().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Vector3 forward = new Vector3(0, 0, 1);
        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
            }
        }
        public Transform Find(string path) => children.FirstOrDefault(c => c.gameObject.name == path);
        public Vector3 TransformPoint(Vector3 point) => position + point;
        public Vector3 TransformDirection(Vector3 direction) => direction;
        public void LookAt(Vector3 point) => forward = point - position;
        internal IEnumerable<Transform> selfAndDescendants() => children.SelectMany(c => c.selfAndDescendants()).Prepend(this);
        Transform _parent;
        readonly List<Transform> children = new List<Transform>();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public static class Time
    {
        public static float deltaTime;
    }
}
