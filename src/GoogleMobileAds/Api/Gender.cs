namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the user's gender as determined by the app developer.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The user's gender is unkown.
        /// </summary>
        Unknown,

        /// <summary>
        /// The user's gender is male.
        /// </summary>
        Male,

        /// <summary>
        /// The user's gender is female.
        /// </summary>
        Female
    }
}
