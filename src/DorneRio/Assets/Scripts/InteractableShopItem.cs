/*
 * Keeps the last purchased product type in a static property that SetPurchasedCurrencyValue sets.
 */
using UnityEngine;

public class InteractableShopItem : MonoBehaviour
{
    public static ProductTypes LastPurchased { get; private set; }

    public static void SetPurchasedCurrencyValue(ProductTypes type)
    {
        LastPurchased = type;
    }
}
