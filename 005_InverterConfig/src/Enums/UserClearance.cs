namespace InverterConfig.Enums
{
    /// <summary>
    /// Value of the user clearance parameter (P990).
    /// </summary>
    public enum UserClearance
    {
        None = 0,
    }
}
