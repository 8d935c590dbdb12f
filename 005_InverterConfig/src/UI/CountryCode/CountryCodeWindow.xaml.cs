/*
 * Code-behind of the country window; once the window is loaded, its view model reads the
 * inverter's parameters.
 */
using System.Windows;

namespace InverterConfig.UI.CountryCode
{
    /// <summary>
    /// Interaction logic for CountryCodeWindow.xaml
    /// </summary>
    public partial class CountryCodeWindow : InverterConfigWindowBase
    {
        public CountryCodeWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The DataContext must be a CountryCodeWindowViewModel, or this call throws.
        /// </summary>
        private void CountryCodeWindow_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as CountryCodeWindowViewModel).ReadParameters();
        }
    }
}
