// Stand-in for Unity's navigation (UnityEngine.AI): an agent walks straight at its destination at its
// speed each frame until it is within its stopping distance. There is no baked mesh.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;
        public Vector3 destination;
        bool hasPath;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return hasPath = true;
        }

        void Update()
        {
            if (hasPath && !isStopped && Vector3.Distance(transform.position, destination) > stoppingDistance)
                transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
        }
    }
}
