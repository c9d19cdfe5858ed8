// Stand-in for EasyTouch's Gesture: what a touch gesture reports to its handlers.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public int fingerIndex;
        public Vector2 position;
        public GameObject pickedObject;
    }
}
