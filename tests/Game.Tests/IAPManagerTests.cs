/*
 * Checks IAPManager while no store controller is set: the NoAds price string, a purchase that
 * grants nothing by itself, a restore that reports failure, and ProcessPurchase, which grants
 * NoAds only for its own product id. The constructor gives each test a fresh host, an empty save
 * and cleared static store fields.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class IAPManagerTests
{
    public IAPManagerTests()
    {
        UnityHost.Reset();
        PlayerPrefs.DeleteAll();
        // The store lives in statics: start each test uninitialized.
        foreach (var name in new[] { "m_StoreController", "m_StoreExtensionProvider" })
            typeof(IAPManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>
    /// Builds the shop inactive so the products list is in place before IAPManager wakes on
    /// SetActive(true).
    /// </summary>
    private static IAPManager MakeStore()
    {
        var go = new GameObject("Shop", typeof(NoAd));
        go.SetActive(false);
        var iap = go.AddComponent<IAPManager>();
        UnityHost.SetField(iap, "products", new List<IAPManager.InAppProduct>
        {
            new IAPManager.InAppProduct { type = ProductTypes.NoAds, productId = "noads" },
        });
        go.SetActive(true);
        return iap;
    }

    [Fact]
    public void BuyingStartsAnUnpaidPurchaseAfterACooldownAndRestoreOffAppleIsFalse()
    {
        var iap = MakeStore();
        // With no store controller the localized price is the empty string.
        Assert.Equal("", iap.GetLocalizedPriceString(ProductTypes.NoAds));
        var raised = new List<string>();
        Action onBought = () => raised.Add("noads");
        Action<bool> onRestore = ok => raised.Add("restore " + ok);
        IAPManager.OnNoAdsBought += onBought;
        IAPManager.OnRestoreComplete += onRestore;

        // With no initialized store, buying raises no OnNoAdsBought, and the restore reports false
        // at once.
        iap.BuyProductWithId(ProductTypes.NoAds);
        iap.RestorePurchases();

        IAPManager.OnNoAdsBought -= onBought;
        IAPManager.OnRestoreComplete -= onRestore;
        Assert.Equal(new[] { "restore False" }, raised);
    }

    /// <summary>
    /// Feeds a consumable product with the given id straight into ProcessPurchase, as the store
    /// would after payment.
    /// </summary>
    private static PurchaseProcessingResult Pay(IAPManager iap, string id) =>
        iap.ProcessPurchase(new PurchaseEventArgs(new Product(id, ProductType.Consumable)));

    [Fact]
    public void APaidNoAdsPurchaseIsGrantedAndAnUnknownOneIgnored()
    {
        var iap = MakeStore();
        int bought = 0;
        Action onBought = () => bought++;
        IAPManager.OnNoAdsBought += onBought;

        Assert.Equal(PurchaseProcessingResult.Complete, Pay(iap, "noads"));
        // An unknown id is also answered Complete, but only the noads purchase raises
        // OnNoAdsBought, so the count ends at 1.
        Assert.Equal(PurchaseProcessingResult.Complete, Pay(iap, "unknown"));

        IAPManager.OnNoAdsBought -= onBought;
        Assert.Equal(1, bought);
    }
}
