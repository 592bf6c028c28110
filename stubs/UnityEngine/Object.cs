// Stand-in for UnityEngine.Object, GameObject, Component, Behaviour and SendMessageOptions: objects with components, a
// hierarchy, activation, SendMessage, Instantiate (a deep copy of the hierarchy, references inside it remapped) and
// Destroy at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class Object
    {
        string objectName;
        internal bool destroyed;

        public string name
        {
            get { return this is Component c && c.go != null ? c.go.objectName : objectName; }
            set { if (this is Component c && c.go != null) c.go.objectName = value; else objectName = value; }
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object obj ? this == obj : o == null && IsNull(this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// The type name is shown without its namespace, as in "Player (GameObject)". Unity's
        /// ToString uses the full name, as in "Player (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return IsNull(this) ? "null" : name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, position, rotation); }

        public static void Destroy(Object o) { EngineHost.Destroy(o, 0f); }
        public static void Destroy(Object o, float t) { EngineHost.Destroy(o, t); }

        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // An object that is neither a GameObject nor a Component is copied shallowly and keeps
            // its name. Any list or dictionary it holds is shared with the original. Unity makes a
            // separate copy named with "(Clone)".
            if (source == null) return (Object)original.MemberwiseClone();
            EngineHost.BeginDefer();
            try
            {
                var map = new Dictionary<Object, Object>();
                GameObject copy = CopyHierarchy(source, map);
                copy.name = source.name + "(Clone)";
                copy.transform.localPosition = position ?? source.transform.position;
                copy.transform.localRotation = rotation ?? source.transform.rotation;
                foreach (var pair in map)
                    if (pair.Value is Component c) CopyFields((Component)pair.Key, c, map);
                foreach (Object o in map.Values)
                    if (o is Component c && !(c is Transform)) EngineHost.Added(c);
                return map[original];
            }
            finally { EngineHost.EndDefer(); }
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.activeSelf = source.activeSelf;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = copy.AddComponentUnawake(c.GetType());
            foreach (Transform child in source.transform.children)
                CopyHierarchy(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        /// <summary>Engine components copy all their state; game scripts copy their public fields, as Unity serializes
        /// them. References to objects inside the copied hierarchy point at the copies.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Object).Assembly;
            if (from is Transform t)
            {
                var rt = (RectTransform)t; var rto = (RectTransform)to;
                rto.anchoredPosition = rt.anchoredPosition; rto.sizeDelta = rt.sizeDelta; rto.offsetMax = rt.offsetMax;
                return;
            }
            for (Type type = from.GetType(); type != null && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.DeclaringType == typeof(Behaviour) || f.DeclaringType == typeof(MonoBehaviour)) continue;
                    // Whether a script field is copied depends only on its visibility here. A
                    // private field marked SerializeField is not copied, and a public field marked
                    // NonSerialized is, which is the reverse of Unity's Instantiate.
                    if (!engine && !f.IsPublic) continue;
                    if (f.IsInitOnly) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map, engine));
                }
            }
            if (to is Behaviour b) b.enabledField = ((Behaviour)from).enabledField;
        }

        static object Remap(object value, Dictionary<Object, Object> map, bool engine)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (engine) return value;
            if (value is Array a && a.GetType().GetElementType().IsSubclassOf(typeof(Object)))
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map, false), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && !(value is Array))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map, false));
                return copy;
            }
            // Values that reach this line are shared, not copied. Examples are an int[] or
            // string[] field, or an object of a custom class. The clone and the original then hold
            // the same array or object. Unity's Instantiate serializes such fields, so the clone
            // gets its own array or instance.
            return value;
        }
    }

    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            // Every object here gets a RectTransform, and CopyFields casts to RectTransform
            // because of it. In Unity a GameObject made with new has a plain Transform.
            transform = new RectTransform();
            transform.go = this;
            components.Add(transform);
            EngineHost.Register(this);
        }

        public bool activeSelf { get { return activeSelfField; } internal set { activeSelfField = value; } }
        public bool activeInHierarchy { get { return !destroyed && activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (value == activeSelfField || destroyed) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            if (was != activeInHierarchy) EngineHost.ActiveChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = AddComponentUnawake(type);
            EngineHost.Added(c);
            return c;
        }
        internal Component AddComponentUnawake(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                foreach (Component c in components) if (c is T t && !c.destroyed) list.Add(t);
                foreach (Transform child in transform.children) list.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return list.ToArray();
        }

        /// <summary>An active object by name, or by a path "a/b" from a root object.</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject go in EngineHost.Objects())
            {
                if (go.name != path[path.Length - 1] || !go.activeInHierarchy) continue;
                if (path.Length == 1) return go;
                Transform t = go.transform; bool ok = true;
                for (int i = path.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.name == path[i]; }
                if (ok) return go;
            }
            return null;
        }

        /// <summary>Calls the named method, at any visibility, on every script of this object.</summary>
        public void SendMessage(string methodName) { SendMessage(methodName, null, true, false); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, true, true); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options == SendMessageOptions.RequireReceiver, false); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { SendMessage(methodName, value, options == SendMessageOptions.RequireReceiver, true); }
        internal void SendMessage(string methodName, object value, bool require, bool hasValue)
        {
            bool received = false;
            // No activity check is made, so an inactive object still receives the message. Unity
            // sends no messages to objects deactivated with SetActive.
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                MethodInfo m = EngineHost.FindMethod(c.GetType(), methodName);
                if (m == null) continue;
                received = true;
                object[] args = m.GetParameters().Length == 0 ? null : new[] { hasValue ? value : null };
                EngineHost.Call(mb, m, args);
            }
            if (!received && require) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }
    }

    public partial class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() { return go == null ? default(T) : go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go == null ? default(T) : go.GetComponentInChildren<T>(); }
    }

    public partial class Behaviour : Component
    {
        internal bool enabledField = true;
        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (value == enabledField) return;
                enabledField = value;
                if (this is MonoBehaviour mb && go != null && go.activeInHierarchy && mb.awoken)
                    EngineHost.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
