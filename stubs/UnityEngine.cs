// Stand-in for Unity's UnityEngine core objects: Object, GameObject, Component, Transform, RectTransform,
// Behaviour, MonoBehaviour, Coroutine, WaitForSeconds. Only what the game's scripts call, written from those
// calls. The frame loop, lifecycle calls and input live in Player (Player.cs); copying lives in Cloner below.
// Layout is plain: position = parent's position + localPosition; rect size = parent's size *
// (anchorMax - anchorMin) + sizeDelta; a root's rect is 1080 x 1920. A new RectTransform fills its parent
// (anchors (0,0)-(1,1), sizeDelta (0,0)).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

        public override bool Equals(object other) { return base.Equals(other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>Takes effect at the end of the frame; until then the object is still found.</summary>
        public static void Destroy(Object obj) { Player.ScheduleDestroy(obj); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        /// <summary>The first component of that type on an active object of the scene.</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject root in Player.roots.ToArray())
            {
                Component found = root.FindInTree(type);
                if (!(found is null)) return found;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;   // outside the scene: never awoken, started, updated or found

        public string tag = "Untagged";
        public bool activeSelf { get; internal set; }
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        /// <summary>A new object is an active root of the scene.</summary>
        public GameObject(string name) : this(name, false)
        {
            Player.roots.Add(this);
        }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            this.prefab = prefab;
            activeSelf = true;
            RectTransform t = new RectTransform();
            t.go = this;
            components.Add(t);
            transform = t;
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; !(t is null); t = t.parentT)
                    if (!t.go.activeSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Player.WakeTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (!prefab && activeInHierarchy) Player.Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>Depth first, on active objects only unless includeInactive (as Unity).</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false) { return (T)(object)FindInTree(typeof(T), includeInactive); }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            foreach (Transform child in transform.children)
                child.go.Collect(found);
        }

        internal Component FindInTree(Type type, bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            foreach (Transform child in transform.children)
            {
                Component found = child.go.FindInTree(type, includeInactive);
                if (!(found is null)) return found;
            }
            return null;
        }

        internal IEnumerable<GameObject> ActiveTree()
        {
            if (!activeSelf) yield break;
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject g in child.go.ActiveTree())
                    yield return g;
        }

        /// <summary>The first active object of the scene with that name.</summary>
        public static GameObject Find(string name)
        {
            return Player.roots.ToArray().SelectMany(r => r.ActiveTree()).FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Player.roots.ToArray().SelectMany(r => r.ActiveTree()).FirstOrDefault(g => g.tag == tag);
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }

        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent { get { return parentT; } }
        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            get { return parentT is null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT is null ? value : value - parentT.position; }
        }

        public Vector3 lossyScale
        {
            get { return parentT is null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
        }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>A child by name, or a path of names with '/'; inactive children too.</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.go.name == part);
                if (t is null) return null;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        /// <summary>Moves under parent (null: a root), last among its children; worldPositionStays keeps position.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentT is null) Player.roots.Remove(go);
            else parentT.children.Remove(this);
            parentT = parent;
            if (parent is null) { if (!go.prefab) Player.roots.Add(go); }
            else parent.children.Add(this);
            if (worldPositionStays) position = world;
            Player.WakeTree(go);
        }

        public int GetSiblingIndex()
        {
            return parentT is null ? Player.roots.IndexOf(go) : parentT.children.IndexOf(this);
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0f, 0f);
        public Vector2 anchorMax = new Vector2(1f, 1f);
        public Vector2 sizeDelta = new Vector2(0f, 0f);

        /// <summary>localPosition's x and y.</summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        // Offsets around a centred pivot: offsetMin = anchoredPosition - sizeDelta / 2, offsetMax = ... + sizeDelta / 2.
        public Vector2 offsetMin
        {
            get { return anchoredPosition - sizeDelta * 0.5f; }
            set { Vector2 max = offsetMax; sizeDelta = max - value; anchoredPosition = (value + max) * 0.5f; }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + sizeDelta * 0.5f; }
            set { Vector2 min = offsetMin; sizeDelta = value - min; anchoredPosition = (min + value) * 0.5f; }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = parentT is RectTransform p
                    ? Vector2.Scale(p.rect.size, anchorMax - anchorMin) + sizeDelta
                    : new Vector2(1080f, 1920f);
                return new Rect(-size.x * 0.5f, -size.y * 0.5f, size.x, size.y);
            }
        }
    }

    public class Behaviour : Component
    {
        /// <summary>A disabled behaviour gets no Start, Update or pointer events.</summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the routine at once up to its first yield, then once a frame as it asks.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal int afterFrame;      // resumes in a later frame than this one
        internal double until;        // and not before this time
        internal bool done;

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Instantiate: a deep copy of a GameObject tree. Each component is a new instance (parameterless
    /// constructor, so private fields keep their initial values) with its public fields copied; references to
    /// objects or components inside the copied tree point at their copies; [Serializable] plain classes, lists and
    /// arrays are copied the same way; anything else is kept as is.
    /// </summary>
    internal static class Cloner
    {
        internal static Object Instantiate(Object original)
        {
            if (original is null || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.go;
            if (source is null) throw new NotSupportedException("Instantiate copies GameObjects and components only.");

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> sourceComponents = new List<Component>();
            GameObject copy = CopyTree(source, null, map, sourceComponents);
            copy.name = source.name + "(Clone)";
            foreach (Component c in sourceComponents)
                CopyFields(c, map[c], map);

            Player.roots.Add(copy);
            Player.WakeTree(copy);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject g, Transform parent, Dictionary<object, object> map, List<Component> sourceComponents)
        {
            GameObject c = new GameObject(g.name, false) { tag = g.tag, activeSelf = g.activeSelf };
            map[g] = c;
            foreach (Component comp in g.components)
            {
                Component n;
                if (comp is Transform) n = c.transform;
                else
                {
                    n = (Component)Activator.CreateInstance(comp.GetType(), true);
                    n.go = c;
                    c.components.Add(n);
                }
                map[comp] = n;
                sourceComponents.Add(comp);
            }
            if (!(parent is null))
            {
                c.transform.parentT = parent;
                parent.children.Add(c.transform);
            }
            foreach (Transform child in g.transform.children)
                CopyTree(child.go, c.transform, map, sourceComponents);
            return c;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value is null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            Type type = value.GetType();
            if (value is Object || value is string || type.IsValueType) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) copy.Add(CopyValue(item, map));
                return copy;
            }
            // [Serializable] classes of the game (not framework collections, not delegates)
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(value is Delegate) && ViewFile.UsesEngine(type.Assembly))
            {
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(type, true)
                    : RuntimeHelpers.GetUninitializedObject(type);
                map[value] = copy;
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }
}
