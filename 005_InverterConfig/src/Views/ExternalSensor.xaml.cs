namespace InverterConfig.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ExternalSensor.xaml
    /// </summary>
    public partial class ExternalSensor : UserControl
    {
        public ExternalSensor()
        {
            // Loads the XAML. Named elements are null until this has run.
            this.InitializeComponent();
        }
    }
}
