// Stand-in for the Paragon AI asset: the agent. It sees targets on its target layers, hears sounds,
// runs one behaviour at a time and walks its NavMeshAgent to the behaviour's targetVector.
using UnityEngine;
using UnityEngine.AI;

namespace ParagonAI
{
    public class BaseScript : MonoBehaviour
    {
        public int myTeamID;
        public float radiusToCallOffSearch = 2;
        public float sightRadius = 5;
        public LayerMask targetLayers;
        public Vector3 lastHeardNoisePos;
        public Transform targetTransform;
        public bool engaging;

        private NavMeshAgent agent;
        private Search search;
        private CustomAIBehaviour behaviour;

        void Awake()
        {
            agent = GetComponent<NavMeshAgent>();
            search = gameObject.AddComponent<Search>();
        }

        void Update()
        {
            Collider[] seen = Physics.OverlapSphere(transform.position, sightRadius, targetLayers);
            engaging = seen.Length > 0;
            targetTransform = engaging ? seen[0].transform : null;
            if (behaviour == null)
            {
                StartBehaviour(search);
            }
            behaviour.AICycle();
            if (behaviour != null)
            {
                agent.SetDestination(behaviour.targetVector);
            }
        }

        /// <summary>
        /// A newer sound only moves lastHeardNoisePos, which a running investigation follows.
        /// </summary>
        public void HearSound(Vector3 pos)
        {
            lastHeardNoisePos = pos;
            if (behaviour is InvestigateSound)
            {
                return;
            }
            StartBehaviour(gameObject.AddComponent<InvestigateSound>());
            behaviour.targetVector = pos;
            agent.SetDestination(pos);
        }

        public void EndBehaviour(CustomAIBehaviour ended)
        {
            if (behaviour == ended)
            {
                behaviour = null;
            }
        }

        void StartBehaviour(CustomAIBehaviour next)
        {
            behaviour = next;
            behaviour.Initiate();
        }
    }
}
