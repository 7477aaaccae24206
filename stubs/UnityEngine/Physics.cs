// Stand-in for the Unity engine: physics with sphere colliders only (Collider, Physics queries, Rigidbody).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public float radius = 0.5f;
    }

    public struct LayerMask
    {
        int mask;
        public int value { get { return mask; } set { mask = value; } }
        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int i) { LayerMask m; m.mask = i; return m; }
    }

    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        static IEnumerable<Collider> Colliders(int layerMask)
        {
            foreach (GameObject g in Engine.objects.ToArray())
                if (g.Runs && (layerMask & (1 << g.layer)) != 0)
                    foreach (Collider c in g.GetComponents<Collider>()) if (c.enabled) yield return c;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<Collider> r = new List<Collider>();
            foreach (Collider c in Colliders(layerMask))
                if (Vector3.Distance(c.transform.position, position) <= radius + c.radius) r.Add(c);
            return r.ToArray();
        }

        // The nearest sphere the segment enters; spheres holding the start point are left out.
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = -1, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = new RaycastHit();
            Vector3 d = end - start;
            float best = 2, a = d.sqrMagnitude;
            foreach (Collider c in Colliders(layerMask))
            {
                Vector3 m = start - c.transform.position;
                float b = Vector3.Dot(m, d), k = m.sqrMagnitude - c.radius * c.radius, disc = b * b - a * k;
                if (k <= 0 || disc < 0) continue;
                float s = (-b - (float)Math.Sqrt(disc)) / a;
                if (!(s >= 0 && s <= 1 && s < best)) continue;
                best = s;
                hitInfo.collider = c;
            }
            return best <= 1;
        }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;

        /// <summary>
        /// upwardsModifier is ignored here, while Unity uses it to lift the push direction. Force
        /// is applied here as one change of velocity, the same as Impulse, with no time step.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 dir = transform.position - explosionPosition;
            float dist = dir.magnitude;
            if (dist > explosionRadius) return;
            float f = explosionForce * (1 - dist / explosionRadius);
            if (mode == ForceMode.Force || mode == ForceMode.Impulse) f /= mass;
            velocity += dir.normalized * f;
        }
    }
}
