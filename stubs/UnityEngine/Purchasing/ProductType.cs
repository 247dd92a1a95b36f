// Stand-in for Unity IAP's enums.
namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    /// <summary>
    /// Unity IAP also has Pending here.
    /// </summary>
    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason { ProductUnavailable, UserCancelled, PaymentDeclined }

    public enum InitializationFailureReason { NoProductsAvailable }
}
