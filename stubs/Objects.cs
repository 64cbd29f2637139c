// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform. A plain replacement written for the player, not Unity.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public HideFlags hideFlags { get; set; }

        internal virtual bool Dead { get { return destroyed; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.Dead, bNull = (object)b == null || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) { Engine.toDestroy.Add(obj); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject original is copied here: a component original gives null from the
            // cast and the next line throws. Unity copies the component's whole object and returns
            // the copy's matching component.
            GameObject copy = Copy(original as GameObject, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        // The copy keeps the original's local position and rotation under the parent.
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            // instantiateInWorldSpace is ignored here. With true, Unity keeps the original's world
            // position and rotation instead of its local ones.
            return Copy(original as GameObject, parent) as T;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, parent, copies);
            copy.name = original.name + "(Clone)";
            // References inside the copied tree point at the copies; each UnityEvent is the copy's own.
            foreach (Object c in copies.Values) {
                if (!(c is Component) || c is Transform) continue;
                // The memberwise clone carries over every field of each copied script, private and
                // unserialized ones included, and here all of them are remapped. Unity copies only
                // serialized fields and leaves the others as a new instance has them.
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        object value = f.GetValue(c);
                        if (value is Object o && copies.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                        else if (value is UnityEvent e) f.SetValue(c, e.Copy());
                    }
                }
            }
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name, false);
            copy.tag = original.tag;
            copy.activeSelf = original.activeSelf;
            copies[original] = copy;
            foreach (Component c in original.components) {
                var cc = (Component)c.MemberwiseClone();
                cc.gameObject = copy;
                if (cc is MonoBehaviour mb) mb.started = false;
                if (cc is Transform t) {
                    t.parentTransform = null;
                    t.children = new List<Transform>();
                    copy.transform = t;
                }
                copy.components.Add(cc);
                copies[c] = cc;
            }
            copy.transform.SetParent(parent, false);
            Engine.scene.Add(copy);
            foreach (Transform child in original.transform.children) CopyTree(child.gameObject, copy.transform, copies);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; internal set; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            if (!withTransform) return;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public static GameObject Find(string name)
        {
            return Engine.scene.Find(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            // Here a tag that is not defined simply finds nothing. Unity throws for a tag missing
            // from its tag list.
            return Engine.scene.Find(g => g.tag == tag && g.activeInHierarchy);
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T found) return found;
            return default(T);
        }

        // The object itself whatever its state, then its active children (all with includeInactive),
        // depth first.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children) {
                if (!includeInactive && !child.gameObject.activeSelf) continue;
                found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null) return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = Activator.CreateInstance<T>();
            c.gameObject = this;
            if (c is Transform t && transform != null) {
                // A RectTransform takes the place of the plain Transform.
                t.SetParent(transform.parent, false);
                transform.SetParent(null, false);
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        internal override bool Dead { get { return destroyed || gameObject.Dead; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            // This Transform has no scale, so a parent's scale never enters the world position,
            // unlike in Unity.
            get { return parentTransform == null ? localPosition : parentTransform.rotation * localPosition + parentTransform.position; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = parent;
            if (parent != null) parent.children.Add(this);
            if (!worldPositionStays) return;
            position = p;
            rotation = r;
        }

        // Moves along the object's own axes.
        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }

        /// <summary>
        /// This matches direct children by exact name only. Unity's Transform.Find also accepts a
        /// slash-separated path down the hierarchy.
        /// </summary>
        public Transform Find(string n) { return children.Find(c => c.name == n); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        /// <summary>
        /// The size here is always centred on the object. Unity derives rect from anchors and
        /// pivot, and gives this result only for a centred pivot with coinciding anchors.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }
}
