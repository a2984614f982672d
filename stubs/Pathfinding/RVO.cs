// Stand-in for the A* Pathfinding Project's local avoidance (RVO) and its Seeker. Avoidance between
// agents is not rebuilt: the controller keeps its settings and, unless locked or disabled, moves its
// transform each frame by the velocity last given to Move.
using UnityEngine;

namespace Pathfinding.RVO
{
    [System.Flags]
    public enum RVOLayer
    {
        DefaultAgent = 1 << 0,
    }

    public class RVOController : MonoBehaviour
    {
        public Vector3 center;
        public float agentTimeHorizon;
        public float neighbourDist;
        public int maxNeighbours;
        public float maxSpeed;
        public float radius;
        public RVOLayer layer = RVOLayer.DefaultAgent;
        public RVOLayer collidesWith = (RVOLayer)(-1);
        public bool locked;
        public bool lockWhenNotMoving;
        public bool AIStop;

        private Vector3 desiredVelocity;

        public void Move(Vector3 velocity)
        {
            desiredVelocity = velocity;
        }

        private void Update()
        {
            if (!locked)
            {
                transform.position += desiredVelocity * Time.deltaTime;
            }
        }
    }
}

/// <summary>Path requests are not rebuilt; nothing in the game asks this component for a path.</summary>
public class Seeker : MonoBehaviour
{
}
