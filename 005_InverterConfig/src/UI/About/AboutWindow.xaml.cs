using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;

namespace InverterConfig.UI.About
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : InverterConfigWindowBase
    {
        public AboutWindow()
        {
            InitializeComponent();
        }

        private void AboutWindow_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as AboutViewModel).ReadParameters();
        }

        /// <summary>
        /// The shell opens the web site with its default browser.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }
    }
}
