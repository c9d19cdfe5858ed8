// Stand-in for GameAnalytics' GameAnalytics class: only its SDK version is read.
namespace GameAnalyticsSDK
{
    public class GameAnalytics
    {
        public const string SDK_VERSION = "unity stand-in";
    }
}
