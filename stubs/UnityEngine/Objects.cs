// Stand-in for the engine (not the engine): objects, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name = string.Empty;
        internal bool destroyed;
        // False for null and for what a level load has destroyed.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() => AddComponent<T>(null);

        // For the host: init sets the fields a scene would hold before Awake runs.
        public T AddComponent<T>(Action<T> init) where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            init?.Invoke(c);
            if (c is MonoBehaviour)
            {
                Engine.Send(c, "Awake");
                Engine.Send(c, "OnEnable");
            }
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() where T : Component =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();

        /// <summary>
        /// Compares the whole name against every object in the list. Unity skips inactive objects
        /// and reads a name with slashes as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
        /// <summary>
        /// A tag that matches nothing gives null here, even one never defined, where Unity throws
        /// for an undefined tag. FindGameObjectsWithTag likewise gives an empty array instead of
        /// throwing.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();

        public void SendMessage(string methodName) => SendMessage(methodName, null);

        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour)
                    Engine.Send(c, methodName, value == null ? new object[0] : new[] { value });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
        public Collider collider => gameObject.GetComponent<Collider>();
        public AudioSource audio => gameObject.GetComponent<AudioSource>();
        public GUITexture guiTexture => gameObject.GetComponent<GUITexture>();
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public enum Space { World, Self }

    // Position and rotation are kept local to the parent, so a child moves and turns with it.
    public class Transform : Component
    {
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parentTransform ? parentTransform.position + parentTransform.rotation * localPosition : localPosition;
            set => localPosition = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position) : value;
        }

        public Quaternion rotation
        {
            get => parentTransform ? parentTransform.rotation * localRotation : localRotation;
            set => localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value;
        }

        public Vector3 up => rotation * Vector3.up;

        // Setting a parent keeps the world position and rotation.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) =>
            rotation = relativeTo == Space.Self ? rotation * Quaternion.Euler(eulers) : Quaternion.Euler(eulers) * rotation;

        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
    }

    public class Behaviour : Component { }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        // Runs to the first yield at once, as the engine does.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            if (Engine.Step(c))
                Engine.coroutines.Add(c);
            return c;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
