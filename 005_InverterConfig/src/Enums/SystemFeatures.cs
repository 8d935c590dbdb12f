namespace InverterConfig.Enums
{
    /// <summary>
    /// Value of a manual-restart function parameter (P953-957); None when the function is off.
    /// </summary>
    public enum SystemFeatures
    {
        None = 0,
    }
}
