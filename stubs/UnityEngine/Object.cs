// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour): only the members the game's scripts call, written from those calls.
// Objects live in a scene that Engine runs frame by frame; the player builds the scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        // Unity compares a destroyed object equal to null.
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = x is null || x.destroyed;
            bool yNull = y is null || y.destroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public static Object Instantiate(Object original)
        {
            return Engine.Clone(original, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Clone(original, position);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null)
            {
                return;
            }
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.Root.gameObject.kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        internal bool asset;
        internal bool active = true;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(transform);
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool InScene => !destroyed && !transform.Root.gameObject.asset;

        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                Engine.AwakeTree(transform);
            }
        }

        public T GetComponent<T>() where T : Component
        {
            // This stub adds and returns a component the object lacks, unlike Unity's
            // GetComponent, which returns null.
            return (T)(components.FirstOrDefault(c => c is T) ?? AddComponent(typeof(T)));
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(string className)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(className) ?? a.GetType("UnityEngine." + className))
                .First(t => t != null);
            return AddComponent(type);
        }

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && InScene)
            {
                Engine.Awake(c);
            }
            return c;
        }

        /// <summary>Calls the named method, private ones included, on every script of the object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                received |= Engine.Call(script, methodName, value);
            }
            if (!received)
            {
                Engine.Error("SendMessage " + methodName + " has no receiver on " + name);
            }
        }

        /// <summary>The first segment names a root object of the scene; the rest is resolved like Transform.Find.</summary>
        public static GameObject Find(string name)
        {
            // The first segment matches root objects only, inactive ones included, and a missing
            // deeper part is made as placeholders. Unity instead searches the whole scene for
            // active objects only and returns null when none matches.
            string[] parts = name.Split(new[] { '/' }, 2);
            Transform root = Engine.roots.FirstOrDefault(t => t.name == parts[0] && !t.gameObject.destroyed);
            if (root == null)
            {
                return null;
            }
            return parts.Length == 1 ? root.gameObject : root.Find(parts[1]).gameObject;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            return Engine.roots.SelectMany(Engine.Tree).Select(t => t.gameObject)
                .Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Calls the (private) method by name after <paramref name="time"/> seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, methodName, time);
        }

        /// <summary>Drops this script's pending Invokes of the method.</summary>
        public void CancelInvoke(string methodName)
        {
            Engine.Cancel(this, methodName);
        }
    }
}
