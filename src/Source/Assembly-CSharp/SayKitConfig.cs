/*
 * Holds an app key, three ad unit IDs and an API key as strings, plus a language override and an
 * analytics segment override.
 */
using UnityEngine;

public class SayKitConfig
{
    public string appKey;
    public string bannerAdUnitId;
    public string interstitialAdUnitId;
    public string rewardedAdUnitId;
    public string tenjinApiKey;
    public SayKitLanguage overrideSystemLanguage;
    public int overrideAnalyticSegment;
}
