// Stand-in for the Unity engine: NavMeshAgent, walking straight to its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed { get; set; } = 3.5f;
        public Vector3 destination { get; set; }
        /// <summary>
        /// Straight-line distance; Unity measures it along the computed path.
        /// </summary>
        public float remainingDistance { get { return Vector3.Distance(transform.position, destination); } }

        public bool SetDestination(Vector3 target) { destination = target; return true; }

        void Awake() { destination = transform.position; }

        void Update() { transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime); }
    }
}
