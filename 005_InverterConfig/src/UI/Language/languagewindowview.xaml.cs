using InverterConfig.Core.Interfaces;
using Galaxy.WPF;
using Galaxy.WPF.CustomMessageBox;
using log4net;


namespace InverterConfig.UI.Language
{
    /// <summary>
    /// Interaction logic for languagewindowview.xaml
    /// </summary>
    public partial class LanguageWindowView : ViewControlBase
    {
        /// <summary>
        /// InitializeComponent loads the XAML and must run before any named element is used.
        /// </summary>
        public LanguageWindowView()
        {
            InitializeComponent();
        }
    }
}
