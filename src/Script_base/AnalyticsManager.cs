/*
 * Sends a GameAnalytics design event named level_summary, a colon and the status (status win gives
 * level_summary:win), with level, guns cost left, coins and summary as fields.
 */
using System.Collections.Generic;
using GameAnalyticsSDK;

public static class AnalyticsManager
{
    public static void SendLevelSummaryEvent(string status, int level, int gunsCostLeft, int coins, string summary)
    {
        GameAnalytics.NewDesignEvent("level_summary:" + status, new Dictionary<string, object>
        {
            { "level", level },
            { "guns_cost_left", gunsCostLeft },
            { "coins", coins },
            { "summary", summary }
        });
    }
}
