// Stand-in for the Unity engine's scene objects (Unity is the host program and is not rebuilt):
// game objects with their components, a transform tree, MonoBehaviour and the field attributes.
// As in the engine, a component's Awake runs once when its object is first active in the scene, and
// OnEnable each time the object becomes active; the host calls Start and Update with SendMessage.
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
        /// <summary>
        /// Only this conversion sees destruction. No == operator is defined, so a destroyed object
        /// still compares unequal to null here, unlike Unity.
        /// </summary>
        public static implicit operator bool(Object obj) => obj is not null && !obj.isDestroyed;
        internal virtual bool isDestroyed => destroyed;
        /// <summary>
        /// A copy of the object's game object with its components and children, placed under the parent;
        /// a field that points into the copied objects points at their copies, as the engine's copy does.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var copy = Instantiate(original, parent);
            var transform = (copy as GameObject ?? (copy as Component)?.gameObject).transform;
            transform.position = position;
            transform.forward = rotation.forward;
            return copy;
        }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var sourceObject = original as GameObject ?? (original as Component)?.gameObject;
            // Anything but a game object or component comes back as the same instance, unlike
            // Unity, which clones it.
            if (sourceObject == null)
                return original;
            var copies = new Dictionary<Object, Object>();
            var copyObject = sourceObject.copy(copies);
            copyObject.transform.parent = parent;
            foreach (var component in copies.Values.OfType<Component>())
            {
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Only fields that point straight at a copied object are redirected.
                        // References held in lists or arrays still point at the originals, unlike
                        // Unity.
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out var copy))
                            field.SetValue(component, copy);
                    }
                }
            }
            copyObject.wake();
            return (T)copies[original];
        }
        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);
        public static void Destroy(Object obj)
        {
            // Destruction takes effect at once and calls no OnDisable or OnDestroy, unlike Unity,
            // which waits until the frame ends and calls both.
            obj.destroyed = true;
            if (obj is GameObject gameObject)
                gameObject.transform.parent = null;
        }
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
        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            // Turning an object off calls no OnDisable, unlike Unity, because wake returns early
            // for an inactive object.
            wake();
        }
        /// <summary>
        /// Runs Awake once and OnEnable on the components of the object and its children that are now active in the scene.
        /// </summary>
        internal void wake()
        {
            if (!activeInHierarchy)
                return;
            foreach (var component in components.ToArray())
            {
                if (awoken.Add(component))
                    call(component, "Awake");
                // OnEnable runs even when a Behaviour's enabled is false, unlike Unity, which
                // skips disabled ones.
                call(component, "OnEnable");
            }
            foreach (var child in transform.children.ToArray())
                child.gameObject.wake();
        }
        static void call(Component component, string methodName)
        {
            for (var type = component.GetType(); type != null && type != typeof(Component); type = type.BaseType)
            {
                var method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(component, null);
                    return;
                }
            }
        }
        readonly HashSet<Component> awoken = new HashSet<Component>();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
                return replaceTransform(type);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            if (activeInHierarchy && awoken.Add(component))
            {
                call(component, "Awake");
                call(component, "OnEnable");
            }
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// A kind of transform added to an object takes the place of its transform, as a RectTransform does in the engine.
        /// </summary>
        Transform replaceTransform(Type type)
        {
            var old = transform;
            var replacement = (Transform)Activator.CreateInstance(type);
            replacement.gameObject = this;
            replacement.name = name;
            replacement.localPosition = old.localPosition;
            replacement.localScale = old.localScale;
            replacement.parent = old.parent;
            old.parent = null;
            foreach (var child in old.children.ToArray())
                child.parent = replacement;
            components[components.IndexOf(old)] = replacement;
            transform = replacement;
            return replacement;
        }
        internal GameObject copy(Dictionary<Object, Object> copies)
        {
            var copyObject = new GameObject(name) { activeSelf = activeSelf };
            if (transform.GetType() != typeof(Transform))
                copyObject.AddComponent(transform.GetType());
            copies[this] = copyObject;
            copies[transform] = copyObject.transform;
            copyObject.transform.localPosition = transform.localPosition;
            copyObject.transform.localScale = transform.localScale;
            foreach (var component in components.Where(c => c != transform))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType());
                clone.gameObject = copyObject;
                clone.name = component.name;
                copySerializedFields(component, clone);
                copyObject.components.Add(clone);
                copies[component] = clone;
            }
            foreach (var child in transform.children.ToArray())
                child.gameObject.copy(copies).transform.parent = copyObject.transform;
            return copyObject;
        }
        /// <summary>
        /// A copy keeps what the scene sets, the public and serialized fields, with lists and arrays of its own;
        /// what the component sets up while it runs starts anew, as in the engine.
        /// </summary>
        static void copySerializedFields(Component source, Component copy)
        {
            for (var type = source.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null))
                        continue;
                    var value = field.GetValue(source);
                    if (value is Array array)
                        value = array.Clone();
                    else if (value != null && field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                        value = Activator.CreateInstance(field.FieldType, value);
                    // Nested objects of serializable classes, and fields of types the engine does
                    // not serialize such as a Dictionary, are shared with the source here, unlike
                    // Unity's copy.
                    field.SetValue(copy, value);
                }
            }
        }
        /// <summary>
        /// Calls the method of that name on each component that has one, as the host calls Awake, Start and Update.
        /// </summary>
        public void SendMessage(string methodName)
        {
            // A method name that no component has is silently skipped, unlike Unity, whose default
            // logs an error.
            foreach (var component in components.ToArray())
                call(component, methodName);
        }
        public T[] GetComponentsInChildren<T>() => transform.GetComponentsInChildren<T>();
        internal readonly List<Component> components = new List<Component>();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool isDestroyed => base.isDestroyed || gameObject.isDestroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }
        /// <summary>
        /// Inactive objects are included, unlike Unity's default, which leaves them out.
        /// </summary>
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
        public Vector3 localPosition;
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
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
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            var worldPosition = position;
            this.parent = parent;
            if (worldPositionStays)
                position = worldPosition;
        }
        public void SetSiblingIndex(int index)
        {
            if (_parent == null)
                return;
            _parent.children.Remove(this);
            _parent.children.Insert(Math.Clamp(index, 0, _parent.children.Count), this);
        }
        public Vector3 InverseTransformPoint(Vector3 point) => point - position;
        /// <summary>
        /// Only a direct child with exactly that name is found, and a path with slashes is not
        /// followed as it is in Unity.
        /// </summary>
        public Transform Find(string path) => children.FirstOrDefault(c => c.gameObject.name == path);
        public Vector3 TransformPoint(Vector3 point) => position + point;
        public Vector3 TransformDirection(Vector3 direction) => direction;
        public void LookAt(Vector3 point) => forward = point - position;
        internal IEnumerable<Transform> selfAndDescendants() => children.SelectMany(c => c.selfAndDescendants()).Prepend(this);
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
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
