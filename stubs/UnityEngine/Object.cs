// Stand-in for the Unity engine (UnityEngine): objects, components, messages, coroutines and the
// transform hierarchy, with only the members the game's scripts and host/ call. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object counts as null, as in Unity.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives the name alone, unlike Unity, which adds the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            // Any object is marked, whether it has a parent or not, with no warning, unlike Unity,
            // where only root objects survive a scene load.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.kept = true;
        }
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.SceneObjects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true, inScene, kept;
        string tagName = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            transform = Array.IndexOf(componentTypes, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.Register(this);
            foreach (Type t in componentTypes)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public string tag { get { return tagName; } set { tagName = value; } }
        public bool CompareTag(string t) { return tagName == t; }
        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy
        {
            get { return activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            bool was = activeInHierarchy;
            activeFlag = value;
            if (was && !activeInHierarchy) Engine.Deactivated(this);
            else if (!was && activeInHierarchy) Engine.AwakeTree(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.AwakeTree(this);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && c) return c;
            return null;
        }
        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T t && c) return t;
            return null;
        }
        public T GetComponentInChildren<T>() where T : class
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : null;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
        {
            List<T> found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> found, bool includeInactive) where T : class
        {
            foreach (Component c in go.components)
                if (c is T t && c) found.Add(t);
            foreach (Transform child in go.transform.children)
                if (includeInactive || child.gameObject.activeFlag) Collect(child.gameObject, found, includeInactive);
        }
        public T GetComponentInParent<T>() where T : class
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }

        // The first active object of that name in the scene.
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneObjects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() where T : class { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(string methodName) { return Engine.StartCoroutine(this, methodName, null, false); }
        public Coroutine StartCoroutine(string methodName, object value) { return Engine.StartCoroutine(this, methodName, value, true); }
        public void StopCoroutine(string methodName) { Engine.coroutines.RemoveAll(c => c.owner == this && c.name == methodName); }
        public void StopAllCoroutines() { Engine.coroutines.RemoveAll(c => c.owner == this); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, name = methodName, at = Time.time + time, repeat = repeatRate });
        }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.name == methodName); }
        public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.owner == this && i.name == methodName); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal float resumeAt;
        internal bool realtime;
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (!worldPositionStays) return;
            // Only position and rotation are put back, and localScale stays as it was, unlike
            // Unity, which also adjusts the scale so the world scale is kept.
            position = p;
            rotation = r;
        }

        public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 s = parent.lossyScale;
                Vector3 l = Quaternion.Inverse(parent.rotation) * (value - parent.position);
                localPosition = new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
            }
        }
        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        // Direct children by name, inactive ones too; "a/b" walks down.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        // Moves in the object's own rotated axes.
        public void Translate(Vector3 translation) { position = position + rotation * translation; }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Only localPosition's x and y are used here, with no anchors or pivot, unlike Unity,
        /// where this is measured from the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
