// Stand-in for UnityEngine.UI.Text: keeps its text and font size; draws nothing.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }
}
