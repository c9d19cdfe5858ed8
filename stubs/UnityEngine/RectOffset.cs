// Stand-in for UnityEngine.RectOffset: left and right padding.
namespace UnityEngine
{
    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
    }
}
