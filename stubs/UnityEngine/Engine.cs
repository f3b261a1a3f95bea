// Stand-in for the Unity player loop: 30 frames a second, Awake/Start/Update, Invoke timers,
// Destroy at the end of the frame or after a delay, and level loads handed to the host (the
// player), which builds each scene in code. Errors in scripts are printed and the frame goes on,
// as in Unity's console.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal const float FrameTime = 1f / 30f;

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<string> errors = new List<string>();
        internal static Action<string> output = Console.WriteLine;
        /// <summary>Builds the named scene; set by the host.</summary>
        internal static Action<string> sceneBuilder = name => { };
        /// <summary>Builds the named prefab (an object tree outside the scene); set by the host.</summary>
        internal static Func<string, GameObject> prefabBuilder = name => null;
        internal static bool quit;
        internal static bool escapeHeld;
        internal static float time;

        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        private static readonly List<(float at, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        private static readonly Dictionary<Object, float> destroys = new Dictionary<Object, float>();
        private static string pendingLevel;

        internal static void Reset()
        {
            foreach (Transform root in roots.ToList())
            {
                Remove(root.gameObject);
            }
            errors.Clear();
            prefabs.Clear();
            invokes.Clear();
            destroys.Clear();
            pendingLevel = null;
            quit = false;
            escapeHeld = false;
            time = 0;
            Time.timeScale = 1;
        }

        internal static void Print(string line)
        {
            output(line);
        }

        internal static void Error(string message)
        {
            errors.Add(message);
            output("error: " + message);
        }

        internal static IEnumerable<Transform> Tree(Transform t)
        {
            return new[] { t }.Concat(t.children.ToList().SelectMany(Tree));
        }

        /// <summary>One frame: Start where due, Update, due Invokes and Destroys, then the end of the frame.</summary>
        internal static void Frame()
        {
            // Each frame advances a fixed 1/30 s times timeScale in this stub, unlike Unity, whose
            // deltaTime follows the real length of each frame.
            time += Time.deltaTime;
            List<MonoBehaviour> scripts = roots.ToList().SelectMany(Tree)
                .Where(t => t.gameObject.activeInHierarchy && t.gameObject.InScene)
                .SelectMany(t => t.gameObject.components.OfType<MonoBehaviour>()).ToList();
            // No OnEnable or OnDisable is ever called in this stub, unlike Unity, which calls them
            // as scripts and objects are switched on and off.
            foreach (MonoBehaviour s in scripts.Where(s => !s.started && s.enabled).ToList())
            {
                s.started = true;
                Call(s, "Start", null);
            }
            foreach (MonoBehaviour s in scripts.Where(s => s.started && s.enabled && s.gameObject.activeInHierarchy && !s.destroyed))
            {
                Call(s, "Update", null);
            }
            while (invokes.Count > 0 && invokes.Min(i => i.at) <= time)
            {
                var next = invokes.OrderBy(i => i.at).First();
                invokes.Remove(next);
                if (!next.target.destroyed && !next.target.gameObject.destroyed)
                {
                    Call(next.target, next.method, null);
                }
            }
            foreach (Object due in destroys.Where(d => d.Value <= time && d.Value >= 0).Select(d => d.Key).ToList())
            {
                destroys[due] = -1;
            }
            EndFrame();
        }

        /// <summary>Removes what was destroyed this frame and loads a requested level.</summary>
        internal static void EndFrame()
        {
            foreach (Object obj in destroys.Where(d => d.Value < 0).Select(d => d.Key).ToList())
            {
                destroys.Remove(obj);
                Remove(obj);
            }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                foreach (Transform root in roots.Where(r => !r.gameObject.kept).ToList())
                {
                    Remove(root.gameObject);
                }
                invokes.RemoveAll(i => i.target.gameObject.destroyed);
                destroys.Clear();
                Build(() => sceneBuilder(level));
            }
        }

        internal static void LoadLevel(string name)
        {
            pendingLevel = name;
        }

        /// <summary>Runs a scene build, then wakes what it made, so that fields are wired before Awake.</summary>
        internal static void Build(Action build)
        {
            building++;
            try
            {
                build();
            }
            finally
            {
                building--;
            }
            if (building == 0)
            {
                foreach (Transform root in roots.ToList())
                {
                    AwakeTree(root);
                }
            }
        }

        private static int building;

        internal static GameObject Prefab(string name)
        {
            if (!prefabs.TryGetValue(name, out GameObject prefab))
            {
                building++;
                prefab = prefabBuilder(name);
                building--;
                if (prefab != null)
                {
                    roots.Remove(prefab.transform);
                    prefab.asset = true;
                }
                prefabs[name] = prefab;
            }
            return prefab;
        }

        internal static void Awake(Component c)
        {
            if (building == 0 && c is MonoBehaviour m && !m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake", null);
            }
        }

        internal static void AwakeTree(Transform t)
        {
            if (building > 0 || !t.gameObject.activeInHierarchy || !t.gameObject.InScene)
            {
                return;
            }
            foreach (Component c in t.gameObject.components.ToList())
            {
                Awake(c);
            }
            foreach (Transform child in t.children.ToList())
            {
                AwakeTree(child);
            }
        }

        internal static void Schedule(MonoBehaviour target, string method, float delay)
        {
            invokes.Add((time + delay, target, method));
        }

        internal static void Cancel(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == target && i.method == method);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            float at = delay <= 0 ? -1 : time + delay;
            if (destroys.TryGetValue(obj, out float earlier) && (earlier < 0 || earlier < at))
            {
                return;
            }
            destroys[obj] = at;
        }

        /// <summary>
        /// No OnDestroy runs on the removed scripts in this stub, unlike Unity, which calls it.
        /// Because of the cast, Destroy of a lone component throws an InvalidCastException when the
        /// end of the frame removes it, where Unity removes just that component.
        /// </summary>
        internal static void Remove(Object obj)
        {
            // The game destroys whole objects only.
            GameObject go = (GameObject)obj;
            if (go.destroyed)
            {
                return;
            }
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
            roots.Remove(go.transform);
            foreach (Transform t in Tree(go.transform).ToList())
            {
                t.gameObject.destroyed = true;
                foreach (Component part in t.gameObject.components)
                {
                    part.destroyed = true;
                }
            }
        }

        /// <summary>Calls a method by name, private ones included, with no argument or one. False when the script has none.</summary>
        internal static bool Call(MonoBehaviour script, string method, object arg)
        {
            MethodInfo m = null;
            for (Type type = script.GetType(); type != null && m == null; type = type.BaseType)
            {
                m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == method && x.GetParameters().Length <= 1)
                    .OrderByDescending(x => x.GetParameters().Length == (arg == null ? 0 : 1))
                    .FirstOrDefault();
            }
            if (m == null)
            {
                return false;
            }
            try
            {
                m.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException;
                Error(inner.GetType().Name + ": " + inner.Message + " in " + script.GetType().Name + "." + method + FirstFrame(inner));
            }
            return true;
        }

        private static string FirstFrame(Exception e)
        {
            string line = (e.StackTrace ?? "").Split('\n').FirstOrDefault(l => l.Contains(" in ")) ?? "";
            return line.Length == 0 ? "" : " (" + line.Trim() + ")";
        }

        /// <summary>
        /// Instantiate: clones the object with its children and components, copying public fields;
        /// a field that points inside the cloned tree points into the clone.
        /// </summary>
        internal static Object Clone(Object original, Vector3? at)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            roots.Add(copy.transform);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = at ?? source.transform.position;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                // Only public fields are copied in this stub, and a list, an array of non-Object
                // values or another class-type value stays shared between the original and the
                // clone. Unity also copies [SerializeField] private fields and gives the clone its
                // own copy of each serialized list, array or class.
                foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                }
            }
            AwakeTree(copy.transform);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            roots.Remove(copy.transform);
            copy.active = source.activeSelf;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children.Where(c => !c.gameObject.destroyed))
            {
                copy.transform.Attach(CloneTree(child.gameObject, map).transform);
            }
            return copy;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped))
            {
                return mapped;
            }
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            return value is Delegate ? null : value;
        }
    }
}
