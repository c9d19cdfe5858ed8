// Stand-in for UnityEngine.UI.LayoutGroup, HorizontalLayoutGroup and LayoutElement: they keep their settings and lay out nothing.
namespace UnityEngine.UI
{
    public class LayoutGroup : MonoBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
    }

    public class HorizontalLayoutGroup : LayoutGroup
    {
    }

    public class LayoutElement : MonoBehaviour
    {
    }
}
