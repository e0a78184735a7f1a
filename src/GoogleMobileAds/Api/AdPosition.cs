namespace GoogleMobileAds.Api
{
    // A helper interface that specifies where an ad should be placed.
    public enum AdPosition
    {
        /// <summary>
        /// Values are implicitly 0 and 1. Reordering changes the integer each one carries.
        /// </summary>
        Top,
        Bottom,
    }
}
