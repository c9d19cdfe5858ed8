/*
 * Moves the object along its own forward direction each frame while AllowMove is set.
 */
using UnityEngine;

namespace Dreamteck.Forever
{
    public class CustomLaneRunner : MonoBehaviour
    {
        public float Speed { get; set; }
        public float TempSpeed { get; set; }
        public bool AllowMove { get; set; }
        public BaseState BaseState { get; set; }

        private void Update()
        {
            // Scaling by Time.deltaTime makes TempSpeed units per second, e.g. 10 at 50 fps moves
            // 0.2 a frame.
            if (AllowMove)
                transform.position += transform.forward * (TempSpeed * Time.deltaTime);
        }
    }
}
