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
