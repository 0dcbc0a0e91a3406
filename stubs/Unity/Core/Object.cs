// Stand-in for the Unity engine: UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour and the attributes the scripts use. The lifecycle work is done by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Object takes an id from a static counter and carries a destroyed flag that the equality
    /// operators count as null. GameObject, Component and Behaviour hold their links and flags.
    /// Creating, cloning, destroying, activating, finding and coroutines are passed on to
    /// EngineLoop.
    /// </summary>
    public class Object
    {
        private static int nextId = 1;
        private int instanceId;
        private string objectName = string.Empty;
        internal bool isDestroyed;

        public Object()
        {
            instanceId = nextId++;
        }

        public string name
        {
            get
            {
                Component component = this as Component;
                if ((object)component != null && (object)component.gameObject != null)
                {
                    return component.gameObject.name;
                }
                return objectName;
            }
            set
            {
                Component component = this as Component;
                if ((object)component != null && (object)component.gameObject != null)
                {
                    component.gameObject.name = value;
                    return;
                }
                objectName = value;
            }
        }

        public int GetInstanceID()
        {
            return instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return other == null && isDestroyed;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.isDestroyed;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.instanceId = nextId++;
            copy.isDestroyed = false;
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return EngineLoop.Clone(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)EngineLoop.Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)EngineLoop.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static void Destroy(Object obj)
        {
            EngineLoop.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            EngineLoop.KeepOnLoad(target);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object found in EngineLoop.FindObjects(typeof(T), false))
            {
                return (T)found;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>(false);
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            List<T> result = new List<T>();
            foreach (Object found in EngineLoop.FindObjects(typeof(T), includeInactive))
            {
                result.Add((T)found);
            }
            return result.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keepOnLoad;
        internal bool isPrefab;
        private readonly Transform ownTransform;

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.owner = this;
            components.Add(ownTransform);
            tag = "Untagged";
            EngineLoop.Register(this);
        }

        /// <summary>
        /// Any string is accepted here, unlike Unity, which throws when the tag is not defined in
        /// the project.
        /// </summary>
        public string tag { get; set; }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (isDestroyed)
                {
                    return false;
                }
                Transform t = ownTransform;
                while ((object)t != null)
                {
                    GameObject g = t.owner;
                    if (!g.activeSelfFlag || g.isPrefab)
                    {
                        return false;
                    }
                    t = t.parentTransform;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            EngineLoop.SetActive(this, value);
        }

        public bool CompareTag(string otherTag)
        {
            return tag == otherTag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)EngineLoop.AddComponent(this, typeof(T));
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (!c.isDestroyed && c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> result = new List<T>();
            CollectInChildren(this, includeInactive, result);
            return result.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (go.isDestroyed || (!includeInactive && !go.activeInHierarchy))
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (!c.isDestroyed && c is T)
                {
                    result.Add((T)(object)c);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                CollectInChildren(child.owner, includeInactive, result);
            }
        }

        public T GetComponentInParent<T>()
        {
            Transform t = ownTransform;
            while ((object)t != null)
            {
                // This returns a match from an inactive GameObject too, unlike Unity's
                // GetComponentInParent without includeInactive, which skips inactive GameObjects.
                T found = t.owner.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
                t = t.parentTransform;
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public bool CompareTag(string otherTag)
        {
            return owner.CompareTag(otherTag);
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        internal bool awakened;
        internal bool started;
        internal bool live;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                {
                    return;
                }
                enabledFlag = value;
                EngineLoop.Refresh(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineLoop.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if ((object)routine != null)
            {
                routine.finished = true;
            }
        }
    }

    public enum Space
    {
        World = 0,
        Self = 1
    }

    // No AttributeUsage, as in Unity: the scripts also put it on classes.
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        /// <summary>
        /// The name is dropped here, unlike Unity, which keeps it in the attribute's menuItem
        /// field.
        /// </summary>
        public ContextMenu(string itemName)
        {
        }
    }
}
