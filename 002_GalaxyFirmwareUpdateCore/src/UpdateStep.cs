namespace Galaxy.FirmwareUpdateCore
{
    /// <summary>
    /// The steps of one update run, in the order they are passed: started, package upload, burn,
    /// then Finished, or PerformUpdateFailed_Error when the device reports an error code.
    /// </summary>
    public enum UpdateStep
    {
        PerformUpdateStarted,
        FirmwarePackageUploading,
        WaitingForBurnProgress,
        Finished,
        PerformUpdateFailed_Error
    }
}
