/*
 * WPF code-behind for a user control that forwards combo box selection changes to its view model,
 * which then refreshes its selected sensor.
 */
using System.Windows;
using System.Windows.Controls;

namespace InverterConfig.UI.AnalogInputs
{
    /// <summary>
    /// Interaction logic for AnalogInputView.xaml
    /// </summary>
    public partial class AnalogInputView : UserControl
    {
        public AnalogInputView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the view model from the control's DataContext on each change.
        /// </summary>
        private void combo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            AnalogInputViewModel vm = DataContext as AnalogInputViewModel;
            vm.UpdateSelectedSensor();
        }
    }
}
