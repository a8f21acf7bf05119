// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). The messages they send run through Host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string _name = string.Empty;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        /// <summary>A destroyed object compares equal to null, as in the engine.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original) { return Host.Clone(original, null); }

        /// <summary>The copy stands at the position, with the rotation, before it wakes.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Host.Clone(original, transform =>
            {
                transform.position = position;
                transform.rotation = rotation;
            });
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) { Host.QueueDestroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool asset = Host.makingAsset;
        internal bool keep;

        /// <summary>
        /// Any string can be assigned here, unlike Unity, where tag is a property that throws when
        /// the tag is not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            activeSelf = true;
            if (!asset)
            {
                Host.objects.Add(this);
            }
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy)
            {
                Host.Activate(this);
            }
            else if (wasActive && !activeInHierarchy)
            {
                Host.Deactivate(this);
            }
        }

        /// <summary>Sets this object and every object below it.</summary>
        public void SetActiveRecursively(bool state)
        {
            SetActive(state);
            foreach (Transform child in transform)
            {
                child.gameObject.SetActiveRecursively(state);
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.type) == null)
                {
                    AddComponent(required.type);
                }
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (Host.deferAwake == 0 && activeInHierarchy)
            {
                Host.Awaken(component);
            }
            return component;
        }

        internal Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        /// <summary>This object's components of the type, then its children's, depth first.</summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found) where T : Component
        {
            // Components on inactive children are collected too, unlike Unity, whose parameterless
            // GetComponentsInChildren skips components on inactive objects.
            foreach (Component c in go.components)
            {
                if (c is T)
                {
                    found.Add((T)c);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, found);
            }
        }

        /// <summary>Calls the method of that name on every script of this object.</summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray())
            {
                Host.Send(c, methodName);
            }
        }

        /// <summary>Active scene objects only.</summary>
        public static GameObject Find(string name)
        {
            // The name is matched as a whole, unlike Unity, where a name containing '/' is read as
            // a path through the hierarchy.
            return Host.objects.Find(go => go.activeInHierarchy && go.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.objects.Find(go => go.activeInHierarchy && go.tag == tag);
        }
    }

    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }

        /// <summary>The engine's own work when the component wakes up.</summary>
        internal virtual void EngineAwake() { }

        /// <summary>The engine's own work when the awoken component's object is activated again.</summary>
        internal virtual void EngineActivate() { }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool enableSent;
        internal bool started;

        /// <summary>Gates Start, Update and OnGUI; changing it sends OnEnable or OnDisable.</summary>
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                Host.Refresh(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public enum Space { Self }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// Internal here, unlike Unity, where localRotation is public, as is the read-only
        /// lossyScale.
        /// </summary>
        internal Quaternion localRotation = Quaternion.identity;

        internal Vector3 lossyScale
        {
            get { return _parent is null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return _parent is null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition); }
            set
            {
                if (_parent is null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 local = Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
                Vector3 s = _parent.lossyScale;
                localPosition = new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get { return _parent is null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                if (_parent is not null)
                {
                    _parent.children.Remove(this);
                }
                _parent = value;
                if (_parent is not null)
                {
                    _parent.children.Add(this);
                }
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public int childCount { get { return children.Count; } }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

        public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }

        /// <summary>
        /// relativeTo is ignored. Since Space here holds only Self, this matches Unity's Self case;
        /// Unity's Space also has World, which this stub lacks.
        /// </summary>
        public void Rotate(Vector3 axis, float angle, Space relativeTo) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

        public void DetachChildren()
        {
            foreach (Transform child in children.ToArray())
            {
                child.parent = null;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    /// <summary>AddComponent adds the required component first when the object lacks it.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }
}
