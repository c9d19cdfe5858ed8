/*
 * Registers every product in the serialized list with Unity Purchasing on Awake. When the store
 * calls OnInitialized, it keeps the controller and extension provider in static fields, then uses
 * them to look up prices, start purchases and restore on iOS and macOS. Lookups match list entries
 * by ProductTypes, while completed purchases match them by exact product ID. GivePurchaseData
 * grants the reward for each matched ID, records the shop currency value and usually equips the
 * item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviourSingleton<IAPManager>,
    IStoreListener
{
    public static event Action OnNoAdsBought;
    public static event Action<bool> OnRestoreComplete;


    /// <summary>
    /// Static, so every instance shares one store connection. It is set only in OnInitialized and
    /// stays null until then, which IsInitialized checks.
    /// </summary>
    private static IStoreController m_StoreController;
    // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider;
    // The store-specific Purchasing subsystems.


    #region Constants

    #endregion

    #region Public

    #endregion

    #region Unity Events

    void Awake()
    {
        // Initialization is asynchronous: the store answers later through OnInitialized or
        // OnInitializeFailed, so prices and purchases are unavailable for a while after Awake.
        InitializePurchasing();
    }

    void Start()
    {
    }

    #endregion

    #region Private
    /// <summary>
    /// Links a game-side ProductTypes value to a store product ID and its Unity ProductType
    /// (consumable, non-consumable or subscription).
    /// </summary>
    [Serializable]
    public class InAppProduct
    {
        public ProductTypes type;
        public string productId;
        public ProductType productType;
    }

    [SerializeField]
    private List<InAppProduct> products;

    /// <summary>
    /// GivePurchaseData casts the golden character entries to this type to read their mesh, so
    /// those list entries must be of this subclass.
    /// </summary>
    [Serializable]
    public class InAppCharacters : InAppProduct
    {
        public Mesh character;

    }

    void InitializePurchasing()
    {
        // Skips re-registration when an earlier instance already filled the static controller.
        if (IsInitialized)
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Only IDs added here can later be found through the controller's product list.
        foreach (var product in products)
        {
            builder.AddProduct(product.productId, product.productType);
        }

        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Stays false after a failed initialization, so buying and restoring only log warnings.
    /// </summary>
    private bool IsInitialized
    {
        get
        {
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }
    }

    // Returns the localized price of a particular in-app good, represented by its SKU.
    public float GetLocalizedPriceFloat(ProductTypes type)
    {
        // Find returns the first entry with that type, so duplicate types resolve to the earliest
        // entry. An unknown type, or a store that is not ready, yields 0.
        var iapData = products.Find(x => (x.type == type));
        if (iapData != null && m_StoreController != null && IsInitialized == true)
        {
            var product = m_StoreController.products.WithID(iapData.productId);

            if (product != null && product.metadata != null)
                return (float)product.metadata.localizedPrice;

        }

        return 0;
    }

    // Returns the localized price of a particular in-app good, represented by its SKU. 
    public string GetLocalizedPriceString(ProductTypes type)
    {
        // An unknown type or unready store logs and returns a fixed literal, while a known product
        // without metadata returns an empty string.
        var iapData = products.Find(x => (x.type == type));
        if (iapData != null && IsInitialized == true)
        {
            var product = m_StoreController.products.WithID(iapData.productId);
            if (product != null && product.metadata != null)
                return product.metadata.localizedPriceString;

            return "";
        }
        else
        {
            Debug.Log("Problems at getting Item Data");
            return "$0.1";
        }
    }

    public string GetCurrencyCode(ProductTypes type)
    {
        // The fallbacks differ from the price string: an unknown type or unready store gives an
        // empty string, and a product without metadata gives a fixed code.
        var iapData = products.Find(x => (x.type == type));
        if (iapData != null && IsInitialized == true)
        {
            var product = m_StoreController.products.WithID(iapData.productId);
            if (product != null && product.metadata != null)
                return product.metadata.isoCurrencyCode;

            return "KDV";
        }
        else
            return "";
    }

    public void BuyProductWithId(ProductTypes type)
    {
        var iapData = products.Find(x => (x.type == type));

        if (iapData != null)
        {
            // The cooldown is set before the purchase attempt, even if BuyProductID then starts
            // nothing.
            NoAd.Instance.MakeInterstitialCooldown(10);
            BuyProductID(iapData.productId);
        }
    }

    void BuyProductID(string productId)
    {
        if (IsInitialized)
        {
            Product product = m_StoreController.products.WithID(productId);

            // Unknown or unavailable products are skipped without a log or callback.
            if (product != null && product.availableToPurchase)
            {
                m_StoreController.InitiatePurchase(product);
            }
        }
        else
        {
            Debug.LogWarning(
                "BuyProductID FAIL. Not initialized."
                );
        }
    }

    public void RestorePurchases()
    {
        if (IsInitialized == false)
        {
            Debug.LogWarning("RestorePurchases FAIL. Not initialized.");

            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer
              || Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple =
                m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            // The callback fires later with whether the restore request succeeded. Restored items
            // themselves arrive through ProcessPurchase.
            apple.RestoreTransactions((result) =>
            {
                Debug.Log(string.Format("RestorePurchases continuing: {0}. " +
                    "If no further messages, no purchases available to restore.",
                    result));
                OnRestoreComplete?.Invoke(result);
            });
        }
        else
        {
            Debug.Log(string.Format("{0} is not a compatible platform for restoring.",
                Application.platform.ToString()));
            OnRestoreComplete?.Invoke(false);
        }
    }

    public void OnInitialized(IStoreController controller,
        IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Returning Complete tells the store the purchase is finished as soon as the rewards below are
    /// granted.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(
        PurchaseEventArgs args)
    {
        GivePurchaseData(args);

        return PurchaseProcessingResult.Complete;
    }

    void GivePurchaseData(PurchaseEventArgs args)
    {
        var product = args.purchasedProduct;
        // An ordinal, case-sensitive match. A purchased ID missing from the list grants nothing
        // but is still completed.
        var iapData = products.Find(x => (String.Equals(product.definition.id,
            x.productId, System.StringComparison.Ordinal)));
        if (iapData != null)
        {
            // Energy and no-ads purchases clear this flag. Every other known product, characters
            // included, is equipped afterwards.
            var souldEquip = true;
            if (iapData.productId == "enchantment_crystal_product")
            {
                EnergyController.Instance.RefillEnergy();
                souldEquip = false;
            }
            if (iapData.productId == "noads")
            {
                NoAd.Instance.Remove();
                souldEquip = false;

                OnNoAdsBought?.Invoke();
            }

            if (iapData.productId == "character_golden_muerta" ||
                iapData.productId == "character_golden_muerto")
            {
                var character = iapData as InAppCharacters;
                DraftHandler.Instance.AddCharacter(character.character);
            }

            // Runs for every matched product, including energy and no-ads.
            InteractableShopItem.SetPurchasedCurrencyValue(iapData.type);

            if (souldEquip)
                MainMenuController.Instance.OnClickEquipLastPurchaseItem();
        }
    }

    public void OnPurchaseFailed(Product product,
        PurchaseFailureReason failureReason)
    {
        // Failures are only logged, and no event tells listeners about them.
        Debug.Log($"OnPurchaseFailed ProductId: {product.definition.id}" +
            $" PurchaseFailureReason: {failureReason}");
    }
    #endregion
}
