// Stand-in for UnityEngine.UI.Image: keeps its sprite; draws nothing.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public bool useSpriteMesh { get; set; }
    }
}
