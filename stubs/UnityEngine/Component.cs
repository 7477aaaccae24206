// Stand-in for the Unity engine: Component and Behaviour.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        internal override Object NameOwner { get { return m_GameObject; } }
        /// <summary>
        /// Unlike Unity, no error here once the component is destroyed.
        /// </summary>
        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        [NonSerialized] internal bool m_Awoken, m_Waking, m_On, m_Started;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; Engine.Sync(); } }
    }
}
