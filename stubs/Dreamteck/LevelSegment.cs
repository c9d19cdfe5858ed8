// Stand-in for Dreamteck Forever's LevelSegment: a spawned piece of road; Close removes a segment.
using UnityEngine;

namespace Dreamteck.Forever
{
    public class LevelSegment : MonoBehaviour
    {
        public void Close(LevelSegment segment)
        {
            Destroy(segment.gameObject);
        }
    }
}
