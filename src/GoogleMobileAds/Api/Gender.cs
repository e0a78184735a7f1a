namespace GoogleMobileAds.Api
{
    // Specifies the gender of the user.
    public enum Gender
    {
        /// <summary>
        /// Unknown is listed first, so it is 0 and is the default for an unset Gender field.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
