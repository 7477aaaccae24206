// Stand-in for the Paragon AI asset: a behaviour the agent runs, one at a time.
using UnityEngine;
using UnityEngine.AI;

namespace ParagonAI
{
    public class CustomAIBehaviour : MonoBehaviour
    {
        public BaseScript baseScript;
        public NavMeshAgent agent;
        public Transform myTransform;
        public Vector3 targetVector;

        public virtual void Initiate()
        {
            baseScript = GetComponent<BaseScript>();
            agent = GetComponent<NavMeshAgent>();
            myTransform = transform;
            targetVector = myTransform.position;
        }

        public virtual void AICycle()
        {
        }

        public void KillBehaviour()
        {
            OnEndBehaviour();
            baseScript.EndBehaviour(this);
        }

        public virtual void OnEndBehaviour()
        {
        }
    }
}
