/*
 * Saves the last purchased product type, as its integer value, as the equipped item in
 * PlayerPrefs.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviourSingleton<MainMenuController>
{
    private const string EQUIPPED_KEY = "EquippedItem";

    public void OnClickEquipLastPurchaseItem()
    {
        PlayerPrefs.SetInt(EQUIPPED_KEY, (int)InteractableShopItem.LastPurchased);
    }
}
