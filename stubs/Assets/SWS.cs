// Stand-in for the Simple Waypoint System (SWS.splineMove).
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        internal bool moving;

        // no path here: only marks the walker as moving
        public void StartMove()
        {
            moving = true;
        }
    }
}
