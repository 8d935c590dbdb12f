using InverterConfig.UI.XmlConnectionMgmt;
using System.Windows;
using System.Windows.Controls;

namespace InverterConfig.UI.ConnectionHistoryWindow
{
    /// <summary>
    /// Interaction logic for ConnectionHistoryWindow.xaml
    /// </summary>
    public partial class ConnectionHistoryWindow : InverterConfigWindowBase
    {

        #region public
        /// <summary>
        /// initialises a new instance of ConnectionHistoryWindow
        /// </summary>
        public ConnectionHistoryWindow()
        {
            // The owner is the second entry in the application's window collection, so at least
            // two windows must be open.
            Owner = Application.Current.Windows[1];
            InitializeComponent();
        }
        #endregion public
    }
}
