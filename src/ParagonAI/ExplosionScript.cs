/*
 * When enabled, the explosion waits a frame and then damages and pushes colliders on layerMask
 * within explosionRadius. One second later it hands the object back to PoolManager to be hidden.
 * Damage reaches only colliders with no layerMask collider on the line to the centre, and it falls
 * off linearly with distance. Physics force reaches the Rigidbody of any collider found.
 */
using UnityEngine;
using System.Collections;

namespace ParagonAI
{
    public class ExplosionScript : MonoBehaviour
    {
        public LayerMask layerMask;
        public float explosionRadius = 5;
        public float explosionDamage = 10;
        public float upwardsPower = 10;
        // Use this for initialization
        void OnEnable()
        {
            StartCoroutine(Detonate());
        }

        IEnumerator Detonate()
        {
            // Yielding a value that is not a wait instruction waits one frame before the sphere
            // query.
            yield return 1f;
            Collider[] hitColliders = Physics.OverlapSphere(transform.position, explosionRadius, layerMask, QueryTriggerInteraction.Ignore);

            for (int i = 0; i < hitColliders.Length; i++)
            {
                RaycastHit hit;

                if (hitColliders[i].transform != transform && !Physics.Linecast(hitColliders[i].transform.position, transform.position, out hit, layerMask, QueryTriggerInteraction.Ignore))
                {
                    Collider c = hitColliders[i];
                    // Falloff is linear and measured from the collider's transform position. With
                    // damage 10 and radius 5, a target 2.5 away takes 5, while one 4.6 away gets
                    // only 0.8, which the next check drops.
                    float damage = explosionDamage * Mathf.Clamp01(1 - (transform.position - hitColliders[i].transform.position).magnitude / explosionRadius);

                    if (damage >= 1)
                    {
                        switch (c.gameObject.layer)
                        {
                            case 9:
                                c.GetComponent<HealthController>().ExplosionDamage(damage, 1, transform.position - c.transform.position);
                                break;
                            case 11:
                                c.GetComponent<Surface>().damageBase.ApplyDamage(damage, transform.position - c.transform.position, transform.position, transform, false, true);
                                break;
                            case 13:
                                c.GetComponent<Surface>().damageBase.ApplyDamage(damage, Vector3.zero, transform.position, transform, false, true);
                                break;
                        }
                    }
                }

                Rigidbody rb = hitColliders[i].transform.GetComponent<Rigidbody>();

                if (rb)
                {
                    // Force is scaled by mass so that bodies of any mass get a similar push. It is
                    // applied even where damage was blocked or fell below 1.
                    rb.AddExplosionForce(upwardsPower * rb.mass, transform.position, explosionRadius, 3, ForceMode.Impulse);
                }
            }

            yield return new WaitForSeconds(1);
            PoolManager.Instance.HideObject(this.gameObject);
        }
    }

}
