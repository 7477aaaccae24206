// Stand-in for the Unity engine: GameObject and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> m_Components = new List<Component>();
        [NonSerialized] internal bool m_Active = true, m_Template, m_Keep;
        [NonSerialized] Transform m_Transform;
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            m_Name = name;
            m_Transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Engine.objects.Add(this);
            foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy { get { return m_Active && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); } }
        internal bool InTemplate { get { return m_Template || (m_Transform.parent != null && m_Transform.parent.gameObject.InTemplate); } }
        /// <summary>
        /// An object under a template stands for a prefab asset and never gets Awake, OnEnable,
        /// Start or Update, as in Unity.
        /// </summary>
        internal bool Runs { get { return !m_Dying && activeInHierarchy && !InTemplate; } }

        public void SetActive(bool value)
        {
            m_Active = value;
            Engine.Sync();
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components) if (c is T) return (T)(object)c;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> r = new List<T>();
            foreach (Component c in m_Components) if (c is T) r.Add((T)(object)c);
            return r.ToArray();
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            Component c = Add(componentType);
            Engine.Sync();
            return c;
        }
        internal Component Add(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is Behaviour) Engine.behaviours.Add((Behaviour)c);
            return c;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        /// <summary>
        /// The message is delivered even when the object is inactive, whereas Unity sends no
        /// messages to inactive objects. Disabled behaviours receive it in both.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            bool got = false;
            foreach (Component c in m_Components.ToArray())
            {
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    MethodInfo m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), x =>
                        x.Name == methodName && (x.GetParameters().Length == 0 || (x.GetParameters().Length == 1 && value != null && x.GetParameters()[0].ParameterType.IsInstanceOfType(value))));
                    if (m == null) continue;
                    m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new object[] { value }, null);
                    got = true;
                    break;
                }
            }
            if (!got) Engine.Print("SendMessage " + methodName + " has no receiver!");
        }
    }
}
