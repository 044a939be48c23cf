// Stand-in for Unity's GameObject (engine stand-in: names, tags, active state, components, Find, messages; nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Cube is the only primitive here, while Unity also has Sphere, Capsule, Cylinder, Plane and
    /// Quad.
    /// </summary>
    public enum PrimitiveType
    {
        Cube
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool dontDestroyOnLoad;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(typeof(Transform), name) { }

        internal GameObject(Type transformType, string name)
        {
            this.name = name;
            Engine.gameObjects.Add(this);
            m_transform = (Transform)CreateComponent(transformType);
        }

        // Every live GameObject in creation order.
        internal static IEnumerable<GameObject> All
        {
            get
            {
                List<GameObject> list = Engine.gameObjects;
                for (int i = 0; i < list.Count; i++)
                    if (!list[i].destroyed) yield return list[i];
            }
        }

        public Transform transform { get { return m_transform; } }

        public GameObject gameObject { get { return this; } }

        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any int is stored, unlike Unity, which rejects a layer outside 0 to 31 with an error.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; !ReferenceEquals(t, null); t = t.m_parent)
                    if (!t.m_gameObject.m_activeSelf) return false;
                return true;
            }
        }

        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.HierarchyActiveChanged(this, now);
        }

        public void SetActiveRecursively(bool state)
        {
            if (!state) SetActive(false);
            foreach (Transform child in m_transform.children.ToArray())
                child.m_gameObject.SetActiveRecursively(state);
            if (state) SetActive(true);
        }

        /// <summary>
        /// An undefined tag simply compares false here, while Unity also logs an error for it.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        internal Component CreateComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            c.messages = Engine.MessagesOf(type);
            components.Add(c);
            Engine.components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (m_transform.GetType() != componentType) ReplaceTransform(componentType);
                return m_transform;
            }
            Component c = CreateComponent(componentType);
            // RequireComponent attributes on the added type are not read, so no required
            // components come with it, unlike Unity.
            if (Engine.suspend == 0 && activeInHierarchy) Engine.Activate(c);
            return c;
        }

        // Adding a RectTransform replaces the plain Transform, as in Unity.
        void ReplaceTransform(Type type)
        {
            Transform old = m_transform;
            Transform t = (Transform)CreateComponent(type);
            components.Remove(t);
            components[0] = t;
            t.m_localPosition = old.m_localPosition;
            t.m_localRotation = old.m_localRotation;
            t.m_localScale = old.m_localScale;
            t.m_parent = old.m_parent;
            if (t.m_parent != null) t.m_parent.children[t.m_parent.children.IndexOf(old)] = t;
            t.children.AddRange(old.children);
            foreach (Transform child in t.children) child.m_parent = t;
            old.children.Clear();
            old.m_parent = null;
            old.destroyed = true;
            m_transform = t;
        }

        public T GetComponent<T>()
        {
            for (int i = 0; i < components.Count; i++)
                if (components[i] is T) return (T)(object)components[i];
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            for (int i = 0; i < components.Count; i++)
                if (type.IsInstanceOfType(components[i])) return components[i];
            return null;
        }

        public T[] GetComponents<T>()
        {
            var result = new List<T>();
            for (int i = 0; i < components.Count; i++)
                if (components[i] is T) result.Add((T)(object)components[i]);
            return result.ToArray();
        }

        // Depth first: this object's components, then each active child's tree in order.
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            for (int i = 0; i < m_transform.children.Count && found == null; i++)
                found = m_transform.children[i].m_gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_transform; !ReferenceEquals(t, null); t = t.m_parent)
            {
                if (!t.m_gameObject.activeInHierarchy) continue;
                T c = t.m_gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in All)
                    if (go.name == name && go.activeInHierarchy) return go;
                return null;
            }
            string[] parts = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            foreach (GameObject go in All)
            {
                if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.m_transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.m_parent;
                    match = !ReferenceEquals(t, null) && t.name == parts[i];
                }
                if (match) return go;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var result = new List<GameObject>();
            foreach (GameObject go in All)
                if (go.tag == tag && go.activeInHierarchy) result.Add(go);
            return result.ToArray();
        }

        // Calls the method on every component of this object that has it (0 or 1 parameter).
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            if (!destroyed && activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    var m = Engine.FindMethod(c.GetType(), methodName);
                    if (m == null || c.destroyed) continue;
                    any = true;
                    Engine.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
                }
            }
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            // The mesh carries only a name and unit-size bounds centred on the origin, not Unity's
            // built-in cube geometry.
            go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = type.ToString(), bounds = new Bounds(Vector3.zero, Vector3.one) };
            go.AddComponent<MeshRenderer>();
            go.AddComponent<BoxCollider>();
            return go;
        }
    }
}
