// Stand-in for the Unity engine: Object (fake null after destruction), Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal string m_Name;
        [NonSerialized] internal bool m_Dead, m_Dying;

        internal virtual Object NameOwner { get { return this; } }
        public string name { get { return NameOwner.m_Name; } set { NameOwner.m_Name = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.m_Dead; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, Vector3.zero, Quaternion.identity); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, true, position, rotation); }

        public static void Destroy(Object obj) { Engine.doomed.Add(obj); }
        public static void DontDestroyOnLoad(Object target) { GameObject g = target as GameObject ?? ((Component)target).gameObject; g.m_Keep = true; }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> r = new List<T>();
            foreach (GameObject g in Engine.objects)
                if (g.Runs) foreach (Component c in g.m_Components) if (c is T) r.Add((T)(Object)c);
            return r.ToArray();
        }

        // Copies the whole hierarchy of original's GameObject; references inside it lead to the copies.
        static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(src, map);
            root.m_Name = src.m_Name + "(Clone)";
            root.m_Active = src.InTemplate || src.m_Active;
            foreach (KeyValuePair<Object, Object> p in map)
                if (p.Key is Component)
                    for (Type t = p.Key.GetType(); t != typeof(Object); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(p.Value, MapValue(f.GetValue(p.Key), map));
            if (parent != null) root.transform.Attach(parent, false);
            if (place) { root.transform.position = position; root.transform.rotation = rotation; }
            Engine.Sync();
            return map[original];
        }

        static GameObject CopyTree(GameObject g, Dictionary<Object, Object> map)
        {
            GameObject c = new GameObject(g.m_Name, g.transform is RectTransform ? new Type[] { typeof(RectTransform) } : new Type[0]);
            c.layer = g.layer;
            c.m_Active = g.m_Active;
            map[g] = c;
            map[g.transform] = c.transform;
            foreach (Component k in g.m_Components)
                if (k != g.transform) map[k] = c.Add(k.GetType());
            foreach (Transform kid in g.transform.kids)
                CopyTree(kid.gameObject, map).transform.Attach(c.transform, false);
            return c;
        }

        static object MapValue(object v, Dictionary<Object, Object> map)
        {
            Object o;
            if (v is Object) return map.TryGetValue((Object)v, out o) ? o : v;
            if (v is Events.UnityEventBase) return Activator.CreateInstance(v.GetType(), true);
            Array a = v as Array;
            if (a != null)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(MapValue(a.GetValue(i), map), i);
                return n;
            }
            if (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in (IList)v) l.Add(MapValue(e, map));
                return l;
            }
            // Other objects, such as a Dictionary, are passed on as they are, so the copy shares
            // them with the original. Unity does not serialize dictionaries, so its copy never
            // shares one with the original.
            return v;
        }
    }
}
