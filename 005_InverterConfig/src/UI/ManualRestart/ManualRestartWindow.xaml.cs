
namespace InverterConfig.UI.ManualRestart {
    /// <summary>
    /// Interaction logic for ManualRestartWindow.xaml
    /// </summary>
    public partial class ManualRestartWindow : InverterConfigWindowBase {

        public ManualRestartWindow() {
            // Loads the XAML layout; named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
