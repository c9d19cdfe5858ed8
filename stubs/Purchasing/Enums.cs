// Stand-in for Unity IAP's enums: ProductType, PurchaseFailureReason, PurchaseProcessingResult, InitializationFailureReason (the members the scripts and the store stand-in name).
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum InitializationFailureReason
    {
    }
}
