/*
 * Language window code-behind whose constructor builds the XAML content, after which its Loaded
 * handler has the view model read its parameters.
 */
using Galaxy.WPF;
using log4net;
using System.Windows.Media.Animation;
using System.Windows;
using System.Windows.Threading;

namespace InverterConfig.UI.Language
{
    /// <summary>
    /// Interaction logic for LanguageWindow.xaml
    /// </summary>
    public partial class LanguageWindow : InverterConfigWindowBase
    {
        public LanguageWindow()
        {
            InitializeComponent();
        }
        private void languagesWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // DataContext must be a LanguageWindowViewModel by Loaded, or the as-cast gives null
            // and ReadParameters throws.
            LanguageWindowViewModel infoContext = DataContext as LanguageWindowViewModel;
            infoContext.ReadParameters();
        }
    }
}
