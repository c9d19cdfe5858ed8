// Stand-in for SayKit's SourceType: where an item event came from (GameAnalyticsManager's only SayKitInternal type).
namespace SayKitInternal
{
    public enum SourceType
    {
        None
    }
}
