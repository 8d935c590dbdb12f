using Galaxy.WPF;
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
