/*
 * Records when an interstitial cooldown ends, in unscaled seconds (30 seconds at time 100 ends at
 * 130), and saves a flag that turns ads off.
 */
using UnityEngine;

public class NoAd : MonoBehaviourSingleton<NoAd>
{
    private const string NO_ADS_KEY = "NoAds";

    private float interstitialCooldownEnd;

    public void MakeInterstitialCooldown(float seconds)
    {
        interstitialCooldownEnd = Time.unscaledTime + seconds;
    }

    public void Remove()
    {
        PlayerPrefs.SetInt(NO_ADS_KEY, 1);
    }
}
