// Stand-in for GameAnalytics' GameAnalytics class: its SDK version, and the design events it was sent, kept in order.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public class GameAnalytics
    {
        public const string SDK_VERSION = "unity stand-in";

        public static List<(string eventName, IDictionary<string, object> fields)> DesignEvents { get; } =
            new List<(string, IDictionary<string, object>)>();

        static GameAnalytics()
        {
            UnityHost.Resetting += () => DesignEvents.Clear();
        }

        public static void NewDesignEvent(string eventName, IDictionary<string, object> customFields = null)
        {
            DesignEvents.Add((eventName, customFields));
        }
    }
}
