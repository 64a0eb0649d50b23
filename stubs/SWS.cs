// Stand-in for the SWS (Simple Waypoint System) package: a PathManager holds waypoints and
// splineMove moves its object along them.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints = new Transform[0];
    }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed = 30;
        int next = -1;

        public void StartMove()
        {
            if (pathContainer == null || pathContainer.waypoints.Length == 0) return;
            transform.position = pathContainer.waypoints[0].position;
            next = 1;
        }

        public void Stop() { next = -1; }

        /// <summary>
        /// The package can curve and loop paths. This moves in straight lines and stops at the last
        /// waypoint.
        /// </summary>
        void Update()
        {
            if (next < 0 || pathContainer == null) return;
            if (next >= pathContainer.waypoints.Length) { next = -1; return; }
            Vector3 to = pathContainer.waypoints[next].position - transform.position;
            float step = speed * Time.deltaTime;
            if (to.magnitude <= step) { transform.position = pathContainer.waypoints[next].position; next++; }
            else transform.position += to * (step / to.magnitude);
        }
    }
}
