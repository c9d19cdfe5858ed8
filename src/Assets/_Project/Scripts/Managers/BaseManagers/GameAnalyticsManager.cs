/*
 * Exposes analytics event methods for item gains, item losses and on-screen slots; only the slot
 * method acts, and the item methods have empty bodies.
 */
using SayKitInternal;
using UnityEngine;

public class GameAnalyticsManager : MonoBehaviourSingleton<GameAnalyticsManager>
{
    private void Awake()
    {
        
    }

    public void SendSlotOnScreenEvent(string placement, bool available)
    {
        // The logged text is fixed; neither placement nor available appears in it.
        Debug.Log("Error available");
    }
    
    public void ItemEvent(string itemName, string itemId, int itemsCount, SourceType placementId)
    {
    }
    
    public void ItemLoseEvent(string itemName, string itemId, int itemsCount, SourceType placementId)
    {
    }
}
