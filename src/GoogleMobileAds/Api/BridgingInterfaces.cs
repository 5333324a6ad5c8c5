namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Implements the functionality needed for developers to define their own
    /// in-app purchase monetization implementation.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// Gets the public key used for purchases on the Android platform.
        /// </summary>
        string AndroidPublicKey { get; }

        /// <summary>
        /// Called when in-app purchase finishes on both Android and iOS.
        /// </summary>
        /// <param name="result">The result of the purchase.</param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Called to validate a purchase.
        /// </summary>
        /// <param name="sku">The sku to purchase.</param>
        /// <returns>True if the purchase is valid.</returns>
        bool IsValidPurchase(string sku);
    }

    /// <summary>
    /// Implements the details of the purchase that developers need.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Mark the purchase as complete.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Gets the product identifier.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId { get; }
    }
}
