/*
 * Sends one GameAnalytics design event named level_start. Its fields carry the SDK version, the
 * A/B config version, the round and the watched interstitial count.
 */
using System.Collections.Generic;
using GameAnalyticsSDK;

public static class AnalyticsHelper
{
	public static void LevelStart(string sdkVersion, string abConfigVersion, int round, int watchedInterstitials)
	{
		GameAnalytics.NewDesignEvent("level_start", new Dictionary<string, object>
		{
			{ "sdk_version", sdkVersion },
			{ "ab_config_version", abConfigVersion },
			{ "round", round },
			{ "watched_interstitials", watchedInterstitials }
		});
	}
}
