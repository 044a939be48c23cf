// Stand-in for Unity's Component and Behaviour (engine stand-in: a part of a GameObject; lifecycle state kept for the frame loop).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal Engine.Messages messages;
        internal bool awoken;
        internal bool started;
        // True between OnEnable and OnDisable: object active in hierarchy, awoken, and enabled (for Behaviours).
        internal bool activeState;

        public GameObject gameObject { get { return m_gameObject; } }

        public Transform transform { get { return m_gameObject.m_transform; } }

        public string tag
        {
            get { return m_gameObject.tag; }
            // Any string is stored as the tag, unlike Unity, which throws when the tag is not
            // defined in the tag manager.
            set { m_gameObject.tag = value; }
        }

        internal override string GetName() { return m_gameObject == null ? "" : m_gameObject.name; }
        internal override void SetName(string value) { m_gameObject.name = value; }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            m_gameObject.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (value)
                {
                    if (Engine.suspend == 0 && awoken && !destroyed && m_gameObject.activeInHierarchy) Engine.Activate(this);
                }
                else Engine.Deactivate(this);
            }
        }

        public bool isActiveAndEnabled { get { return activeState; } }
    }
}
