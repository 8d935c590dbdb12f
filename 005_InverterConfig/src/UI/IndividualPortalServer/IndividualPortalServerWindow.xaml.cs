/*
 * Window code-behind whose constructor builds the XAML content, after which its Loaded handler has
 * the bound view model read its parameters.
 */
using InverterConfig.Core;
using System.Windows.Media.Animation;
using System.Windows;
using Galaxy.WPF;
using log4net;


namespace InverterConfig.UI.IndividualPortalServer
{
    /// <summary>
    /// Interaction logic for IndividualPortalServerWindow.xaml
    /// </summary>
    public partial class IndividualPortalServerWindow : InverterConfigWindowBase
    {
        public IndividualPortalServerWindow()
        {
            InitializeComponent();
        }

        private void InverterConfigWindowBase_Loaded(object sender, RoutedEventArgs e)
        {
            // DataContext must already be an IndividualPortalServerViewModel when Loaded fires,
            // because with any other type the as-cast yields null and the next call throws.
            IndividualPortalServerViewModel infoContext = DataContext as IndividualPortalServerViewModel;
            infoContext.ReadParameters();
        }
    }
}
