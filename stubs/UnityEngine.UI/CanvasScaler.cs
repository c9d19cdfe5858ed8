// Stand-in for UnityEngine.UI.CanvasScaler: keeps its settings; scales nothing.
namespace UnityEngine.UI
{
    public class CanvasScaler : MonoBehaviour
    {
        public float dynamicPixelsPerUnit { get; set; } = 1f;
    }
}
