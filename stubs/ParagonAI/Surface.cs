// Stand-in for the Paragon AI asset: what a hit or a blast finds on a collider.
using UnityEngine;

namespace ParagonAI
{
    public class Surface : MonoBehaviour
    {
        public DamageBase damageBase;
    }
}
