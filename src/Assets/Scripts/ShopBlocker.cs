using UnityEngine;
using UnityEngine.UI;

public class ShopBlocker : MonoBehaviourSingleton<ShopBlocker>
{
    [SerializeField] private Image blocker;

    private void Awake()
    {
        if (blocker == null)
        {
            // With no Image assigned in the inspector, the blocker is looked up among this
            // object's siblings under the parent, preferring a child named "Blocker" and otherwise
            // taking the parent's first child.
            Transform parent = gameObject.transform.parent;
            Transform child = parent.transform.Find("Blocker");
            if (child != null)
            {
                blocker = child.GetComponent<Image>();
            }
            else
            {
                blocker = transform.parent.GetChild(0).GetComponent<Image>();
            }
            // Only an auto-found blocker starts hidden; one assigned in the inspector keeps its
            // scene state.
            blocker.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// True shows the blocking image, false hides it.
    /// </summary>
    public void BlockUI(bool block)
    {
        blocker.gameObject.SetActive(block);
    }
}
