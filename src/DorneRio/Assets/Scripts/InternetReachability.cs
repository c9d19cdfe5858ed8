/*
 * Hides the blocker image and hint text at startup, and reports whether the device has any network
 * reachability, calling ShowError when it has none.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class InternetReachability : MonoBehaviourSingleton<InternetReachability>
{
    [SerializeField]
    private Image blocker;
    [SerializeField]
    private Text hintText;
    void Awake()
    {
        if (blocker)
            blocker.gameObject.SetActive(false);

        if (hintText)
            hintText.gameObject.SetActive(false);
    }

    public bool CheckInternet()
    {
        // Only NotReachable counts as offline, so both carrier data and local network count as
        // connected.
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                ShowError();
                return false;
        }

        return true;
    }
}
