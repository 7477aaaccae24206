// Stand-in for the Paragon AI asset: the base of everything that takes damage.
using UnityEngine;

namespace ParagonAI
{
    public class DamageBase : MonoBehaviour
    {
        public virtual void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion)
        {
        }
    }
}
