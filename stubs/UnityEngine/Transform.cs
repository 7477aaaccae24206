// Stand-in for the Unity engine: Transform and RectTransform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = Vector3.one;
        [NonSerialized] internal Transform par;
        [NonSerialized] internal List<Transform> kids = new List<Transform>();

        public Transform parent { get { return par; } set { SetParent(value, true); } }
        public void SetParent(Transform parent) { SetParent(parent, true); }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Attach(parent, worldPositionStays);
            Engine.Sync();
        }
        internal void Attach(Transform p, bool stays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if ((object)par != null) par.kids.Remove(this);
            par = p;
            if ((object)p != null) p.kids.Add(this);
            if (!stays) return;
            position = pos;
            rotation = rot;
            Vector3 ps = p == null ? Vector3.one : p.lossyScale;
            ls = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
        }

        public int childCount { get { return kids.Count; } }
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here; Unity throws a
        /// UnityException instead.
        /// </summary>
        public Transform GetChild(int index) { return kids[index]; }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 position
        {
            get { return par == null ? lp : par.TransformPoint(lp); }
            set
            {
                if (par == null) { lp = value; return; }
                Vector3 v = Quaternion.Inverse(par.rotation) * (value - par.position), s = par.lossyScale;
                lp = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
            }
        }
        public Quaternion rotation
        {
            get { return par == null ? lr : par.rotation * lr; }
            set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
        }
        public Vector3 lossyScale { get { return par == null ? ls : Vector3.Scale(par.lossyScale, ls); } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

        public void Rotate(Vector3 eulers) { lr = lr * Quaternion.Euler(eulers); }
        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }
}
