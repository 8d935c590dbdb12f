/*
 * Code-behind for the data logger settings window; it only builds its XAML-defined content, and
 * all other behaviour comes from InverterConfigWindowBase.
 */
using System.Windows;
using System.Windows.Controls;
using Galaxy.Constants;
using Galaxy.Extensions;

namespace InverterConfig.UI.DataLogger
{
    /// <summary>
    /// Interaction logic for DataLoggerSettingsWindow.xaml
    /// </summary>
    public partial class DataLoggerSettingsWindow : InverterConfigWindowBase
    {
        public DataLoggerSettingsWindow()
        {
            InitializeComponent();
        }
    }
}
