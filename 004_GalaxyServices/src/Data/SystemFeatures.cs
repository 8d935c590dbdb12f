namespace Galaxy.Data
{
    /// <summary>
    /// Value of a firmware feature parameter (e.g. the manual-restart functions 953..957): None
    /// when the device does not offer the feature.
    /// </summary>
    public enum SystemFeatures
    {
        None = 0
    }
}
