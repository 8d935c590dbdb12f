using System.Windows;
using Galaxy.WPF;

namespace InverterConfig.FrameworkExtensions
{
    public static class MessageRequestServiceExtensions
    {
        /// <summary>
        /// The string key names the request. Renaming it changes which request is raised.
        /// </summary>
        public static void ShowDisconnectingErrorMessage(this MessageRequestService service, string message, MessageBoxImage image)
        {
            service.LaunchRequest("ShowDisconnectingErrorMessage", message, image);
        }

        public static void RequestCompatibilityMessageBox(this MessageRequestService service)
        {
            service.LaunchRequest("OldDevice");
        }
    }
}
