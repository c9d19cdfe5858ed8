using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton that puts new text on its Text and makes that text's object visible.
/// </summary>
public class InGameText : MonoBehaviourSingleton<InGameText>
{
    [SerializeField] private Text text;

    public void SetNewText(string newText)
    {
        text.text = newText;
        text.gameObject.SetActive(true);
    }
}
