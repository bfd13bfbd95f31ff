// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform). Unity itself cannot be had here; this keeps the semantics the game's
// scripts rely on: destroyed objects compare equal to null, clones point inside themselves, and the
// life cycle that Engine.cs runs frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        [NonSerialized] internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool IsAlive { get { return !destroyed; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.IsAlive;
            bool bNull = b is null || !b.IsAlive;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !(o is null) && o.IsAlive; }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !IsAlive; }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static T Instantiate<T>(T original) where T : Object { return Cloner.Clone(original); }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        private readonly Transform ownTransform;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool sceneRoot)
        {
            this.name = name;
            // Every GameObject gets a RectTransform here, unlike Unity, where only UI objects have
            // one and the others get a plain Transform.
            ownTransform = new RectTransform();
            Attach(ownTransform);
            if (sceneRoot)
            {
                Engine.roots.Add(this);
            }
        }

        public Transform transform { get { return ownTransform; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            active = value;
            if (before != activeInHierarchy)
            {
                Engine.HierarchyChanged(this, !before);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            if (!active)
            {
                return default(T);
            }
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }

        public Transform transform { get { return owner.transform; } }

        public override string name { get { return owner.name; } set { owner.name = value; } }

        internal override bool IsAlive { get { return !destroyed && !(owner is null) && !owner.destroyed; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }

        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                if (this is MonoBehaviour mb)
                {
                    Engine.EnabledChanged(mb);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awake;
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var routine = (IEnumerator)Engine.CallMethod(this, methodName, value);
            return Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }

        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }

        /// <summary>Calls the method on every MonoBehaviour of this object and its ancestors, active ones.</summary>
        public void SendMessageUpwards(string methodName, object value)
        {
            for (Transform t = transform; !(t is null); t = t.parent)
            {
                if (!t.gameObject.activeSelf)
                {
                    continue;
                }
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    if (c is MonoBehaviour mb && Engine.FindMethod(mb.GetType(), methodName) != null)
                    {
                        Engine.CallMethod(mb, methodName, value);
                    }
                }
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal float resumeAt;
        internal int lastFrame;
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // World position is the sum of local positions up the chain, ignoring parent scale and
            // rotation, unlike Unity, which applies both.
            get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public int childCount { get { return children.Count; } }

        public int GetChildCount() { return children.Count; }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Matches only a direct child's exact name, unlike Unity's Transform.Find, which also
        /// follows a slash-separated path.
        /// </summary>
        public Transform FindChild(string childName) { return children.Find(c => c.name == childName); }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            bool wasActive = gameObject.activeInHierarchy;
            Detach();
            parentTransform = newParent;
            if (newParent is null)
            {
                Engine.roots.Add(gameObject);
            }
            else
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            if (wasActive != gameObject.activeInHierarchy)
            {
                Engine.HierarchyChanged(gameObject, !wasActive);
            }
        }

        internal void Detach()
        {
            if (parentTransform is null)
            {
                Engine.roots.Remove(gameObject);
            }
            else
            {
                parentTransform.children.Remove(this);
            }
        }

        private List<Transform> Siblings { get { return parentTransform is null ? null : parentTransform.children; } }

        public int GetSiblingIndex() { return Siblings == null ? Engine.roots.IndexOf(gameObject) : Siblings.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            // A root object keeps its place here, unlike Unity, where root objects can be
            // reordered in the scene too.
            if (Siblings == null)
            {
                return;
            }
            Siblings.Remove(this);
            Siblings.Insert(Math.Max(0, Math.Min(index, Siblings.Count)), this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }

    public static class RectTransformUtility
    {
        /// <summary>Screen and world share one plane here: the world point is the screen point at the rect's depth.</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            // The camera is ignored and the call always returns true; Unity projects the point
            // through the camera and returns false when it misses the rectangle's plane.
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is ignored, so AddComponent adds nothing more, unlike Unity, which
        /// adds the required component as well.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class Camera : Behaviour { }
}
