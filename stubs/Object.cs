// Stand-in for Unity's Object, GameObject, Component and Behaviour: a plain model of the level's
// objects, with only the members that the game's scripts call. Not the engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object equals null and is false, as the scripts' null checks expect.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !ReferenceEquals(Live(o), null);
        public override bool Equals(object o) => this == o as Object;
        public override int GetHashCode() => base.GetHashCode();
        private static Object Live(Object o) => ReferenceEquals(o, null) || o.destroyed ? null : o;

        /// <summary>Clones a GameObject with its children, its components and their public fields.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Clone((GameObject)original, null);
            clone.name = original.name + "(Clone)";
            // The rotation argument is ignored here; Unity applies it to the clone.
            clone.transform.position = position;
            return clone;
        }

        private static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject clone = new GameObject(original.name) { tag = original.tag };
            clone.SetActive(original.activeSelf);
            clone.transform.parent = parent;
            foreach (Component component in original.components)
            {
                Component copy = component is Transform ? clone.transform : clone.AddComponent(component.GetType());
                // Every public field is copied as it stands, and no private one; Unity copies
                // serialized fields and points references inside the cloned hierarchy at the
                // clones.
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    field.SetValue(copy, field.GetValue(component));
                }
            }
            for (int i = 0; i < original.transform.childCount; i++)
            {
                Clone(original.transform.GetChild(i).gameObject, clone.transform);
            }
            return clone;
        }

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        /// <summary>Takes effect at the end of the frame in which the delay has passed.</summary>
        public static void Destroy(Object obj, float t) => Engine.destroys.Add((obj, Engine.time + t));

        public static T FindObjectOfType<T>() where T : Object
        {
            GameObject found = Engine.scene.Find(o => o.activeInHierarchy && o.GetComponent<T>());
            return found ? found.GetComponent<T>() : null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool _active = true;

        public string tag = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }

        /// <summary>A prefab's objects are not live: they are only there to be cloned.</summary>
        internal GameObject(string name, bool live)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            if (live)
            {
                Engine.scene.Add(this);
            }
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// No OnEnable or OnDisable runs here, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => _active = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            // Awake is not called here, whereas Unity calls it as the component is added to an
            // active object.
            Component component = (Component)Activator.CreateInstance(type);
            component.owner = this;
            component.frame = Engine.frameCount;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Object => (T)(object)components.Find(c => c is T);

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.Find(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal int frame;

        public override string name
        {
            get => owner.name;
            set => owner.name = value;
        }

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public AudioSource audio => GetComponent<AudioSource>();

        public T GetComponent<T>() where T : Object => owner.GetComponent<T>();

        /// <summary>Calls the named method on each script of this object that has it.</summary>
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            foreach (Component component in owner.components.ToArray())
            {
                Engine.Call(component, methodName);
            }
        }
    }

    public enum SendMessageOptions
    {
        DontRequireReceiver
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }
}
