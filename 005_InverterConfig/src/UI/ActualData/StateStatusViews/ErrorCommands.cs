/*
 * Declares two static RoutedUICommand instances, each with its own display text and command name
 * and with this class as owner type, for views to bind and handle.
 */
using System.Windows.Input;

namespace InverterConfig.UI.ActualData.StateStatusViews
{
    public class ErrorCommands
    {
        public static RoutedUICommand OpenErrorEventCommand = new RoutedUICommand("Open error event command",
            "OpenErrorEventCommand", typeof (ErrorCommands));

        public static RoutedUICommand OpenCountryCodeCommand = new RoutedUICommand("Open country code command",
           "OpenCountryCodeCommand", typeof (ErrorCommands));

    }
}
