using System.Windows;
using System.Windows.Controls;
using InverterConfig.Core.Keys;
using InverterConfig.Core.ViewModels;
using InverterConfig.UI.Utilities;
using InverterConfig.UI.MessageBox;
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
            // Builds the window's XAML content, which hosts DataLoggerSettingsWindowControl as
            // dataLoggerSettingsControl.
            InitializeComponent();
        }
    }
}
