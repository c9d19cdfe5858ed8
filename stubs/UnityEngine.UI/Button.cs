// Stand-in for UnityEngine.UI.Button: keeps whether it is interactable.
namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }
}
