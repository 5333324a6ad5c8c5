namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Interface to listen for in-app purchase events for ads.
    /// </summary>
    internal interface IInAppPurchaseListener
    {
        /// <summary>
        /// Fires in-app purchase result. Forwards result to Unity.
        /// </summary>
        /// <param name="result">In-app purchase result.</param>
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Fires is valid purchase response. Forwards a response from Unity.
        /// </summary>
        /// <param name="sku">Purchase SKU.</param>
        /// <returns><c>true</c>, if valid purchase, <c>false</c> otherwise.</returns>
        bool FireIsValidPurchase(string sku);
    }
}
