/*
 * Code-behind for the country code view: it only loads its XAML markup, and its save/cancel
 * panel's Loaded handler does nothing.
 */
using System.Windows;

namespace InverterConfig.UI.CountryCode
{
    /// <summary>
    /// Interaction logic for CountryCodeView.xaml
    /// </summary>
    public partial class CountryCodeView : ViewControlBase
    {
        public CountryCodeView()
        {
            InitializeComponent();
        }

        private void SaveCancelPanel_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
