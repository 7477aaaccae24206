// Stand-in for the Paragon AI asset: an agent's health, which destroys the agent at or below zero.
using UnityEngine;

namespace ParagonAI
{
    public class AgentHealth : DamageBase
    {
        public float health = 100;

        public override void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion)
        {
            health -= damage;
            if (health <= 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
