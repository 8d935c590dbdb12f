namespace InverterConfig.Helpers
{
    /// <summary>
    /// Names of the notifications sent through the MessageRequestService.
    /// </summary>
    public static class NotificationMessages
    {
        public const string LaunchXmlFileChooser = "LaunchXmlFileChooser";
    }
}
