// Stand-in for UnityEngine.UI.Graphic and MaskableGraphic: a UI element with a colour; draws nothing.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;

        // Unity gives every UI graphic a RectTransform; here it comes on first use.
        public RectTransform rectTransform => transform as RectTransform ?? gameObject.AddComponent<RectTransform>();

        public Canvas canvas => GetComponentInParent<Canvas>();
    }

    public class MaskableGraphic : Graphic
    {
    }
}
