namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines the gender for AdRequest.Builder.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown gender.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Male.
        /// </summary>
        Male = 1,

        /// <summary>
        /// Female.
        /// </summary>
        Female = 2,
    };
}
