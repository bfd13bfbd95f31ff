// Stand-in for the Unity engine loop: the scene roots, the per-frame life cycle (Awake, OnEnable,
// Start, Update, OnDisable), coroutines, Invoke, deferred Destroy, and Instantiate's tree clone.
// Nothing runs while a scene is being built; each Frame call runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class Engine
    {
        private const float Epsilon = 1e-4f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly List<GameObject> destroyQueue = new List<GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int frameCount;

        internal static void Reset()
        {
            roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            frameCount = 0;
            Time.time = 0;
            Time.deltaTime = 0;
        }

        internal static void Frame(float deltaTime)
        {
            FlushDestroys();
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            // Awake and OnEnable reach a new behaviour only at the next Frame call, not at once on
            // AddComponent or Instantiate as in Unity, so code run right after creating an object
            // sees it not yet woken.
            List<MonoBehaviour> waking = ActiveBehaviours().Where(b => !b.awake).ToList();
            foreach (MonoBehaviour b in waking)
            {
                b.awake = true;
                Call(b, "Awake");
            }
            foreach (MonoBehaviour b in waking)
            {
                if (b && b.enabled && b.gameObject.activeInHierarchy)
                {
                    Call(b, "OnEnable");
                }
            }
            foreach (MonoBehaviour b in ActiveBehaviours())
            {
                if (b.awake && !b.started && b.enabled && b && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in ActiveBehaviours())
            {
                if (b.started && b.enabled && b && b.gameObject.activeInHierarchy)
                {
                    Call(b, "Update");
                }
            }
            DG.Tweening.TweenEngine.Step(deltaTime);
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.lastFrame < frameCount && Time.time >= co.resumeAt - Epsilon && coroutines.Contains(co))
                {
                    Advance(co);
                }
            }
            foreach (var inv in invokes.ToArray())
            {
                if (Time.time >= inv.at - Epsilon && invokes.Remove(inv) && inv.owner)
                {
                    CallMethod(inv.owner, inv.method, null);
                }
            }
            FlushDestroys();
        }

        private static List<MonoBehaviour> ActiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray())
            {
                Collect(root, list, true);
            }
            return list;
        }

        private static void Collect(GameObject go, List<MonoBehaviour> list, bool activeOnly, bool root = false)
        {
            if (activeOnly && !go.activeSelf && !root)
            {
                return;
            }
            list.AddRange(go.components.OfType<MonoBehaviour>());
            foreach (Transform child in go.transform.children.ToArray())
            {
                Collect(child.gameObject, list, activeOnly);
            }
        }

        internal static void HierarchyChanged(GameObject go, bool nowActive)
        {
            var list = new List<MonoBehaviour>();
            Collect(go, list, true, true);
            foreach (MonoBehaviour b in list)
            {
                if (!b.awake)
                {
                    continue;
                }
                if (!nowActive)
                {
                    coroutines.RemoveAll(c => c.owner == b);
                }
                if (b.enabled)
                {
                    Call(b, nowActive ? "OnEnable" : "OnDisable");
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (b.awake && b.gameObject.activeInHierarchy)
            {
                Call(b, b.enabled ? "OnEnable" : "OnDisable");
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                }
                methods[(type, name)] = m;
            }
            return m;
        }

        private static void Call(MonoBehaviour b, string name)
        {
            if (FindMethod(b.GetType(), name) != null)
            {
                CallMethod(b, name, null);
            }
        }

        /// <summary>Calls a method by name (private too), letting its exception out unwrapped.</summary>
        internal static object CallMethod(object target, string name, object value)
        {
            MethodInfo m = FindMethod(target.GetType(), name) ?? throw new MissingMethodException(target.GetType().Name, name);
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        private static void Advance(Coroutine co)
        {
            co.lastFrame = frameCount;
            if (!co.owner || !co.routine.MoveNext())
            {
                coroutines.Remove(co);
                return;
            }
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            coroutines.RemoveAll(c => c.owner == owner && c.methodName == methodName);
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float delay)
        {
            invokes.Add((owner, methodName, Time.time + delay));
        }

        internal static void Destroy(Object obj)
        {
            // Only a GameObject is queued, so a component passed here stays in place, whereas
            // Unity's Destroy removes that component.
            if (obj is GameObject go && go)
            {
                destroyQueue.Add(go);
            }
        }

        private static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                GameObject go = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (!go)
                {
                    continue;
                }
                if (go.activeInHierarchy)
                {
                    HierarchyChanged(go, false);
                }
                var all = new List<MonoBehaviour>();
                Collect(go, all, false);
                coroutines.RemoveAll(c => all.Contains(c.owner));
                go.transform.Detach();
                MarkDestroyed(go);
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        internal static GameObject FindRoot(string name)
        {
            return roots.Find(r => r.name == name);
        }
    }

    /// <summary>
    /// Instantiate's clone: a new scene root named NAME(Clone); each component is a new instance with
    /// its public fields copied (the stand-in's own components copy all their state), and any
    /// reference into the cloned tree points at the clone's counterpart.
    /// </summary>
    internal static class Cloner
    {
        internal static T Clone<T>(T original) where T : Object
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            Engine.roots.Add(copy);
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component from)
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, false) { active = source.active };
            map[source] = copy;
            copy.transform.parentTransform = parent;
            parent?.children.Add(copy.transform);
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    map[c] = copy.transform;
                    continue;
                }
                var component = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(component);
                map[c] = component;
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            Assembly stub = typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // For classes outside this assembly only public fields are copied, so a
                    // private field marked SerializeField keeps its default in the clone, though
                    // Unity copies it, and a public field of a type Unity does not serialize, such
                    // as a Dictionary, is copied here though Unity leaves it unset.
                    if ((f.IsPublic || t.Assembly == stub) && !f.IsDefined(typeof(NonSerializedAttribute)))
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        private static object Remap(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out object counterpart) ? counterpart : o;
                case Array array:
                    Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        newArray.SetValue(Remap(array.GetValue(i), map), i);
                    }
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        newList.Add(Remap(item, map));
                    }
                    return newList;
                case Events.UnityEvent e:
                    return e.Remap(target => map.TryGetValue(target, out object t) ? t : null);
                default:
                    // Any other reference, such as an instance of a Serializable class, is shared
                    // between original and clone, whereas Unity gives the clone its own copy.
                    return value;
            }
        }
    }
}
