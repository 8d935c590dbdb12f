/*
 * Code-behind for a connection view that copies WPF validation results into its StaticIPViewModel
 * and clears validation marks on the host and port inputs. Focus and value-change handlers for the
 * USS address and TCP port set ValidUss and ValidTcp from the error count on the ussAddress and
 * tcpPortName controls. They do nothing unless the DataContext is a StaticIPViewModel. The
 * host-name and COM-port handlers reassign the control's current value and then clear invalid
 * marks from its binding.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using InverterConfig.Views;
using InverterConfig.Helpers;

namespace InverterConfig.UI.Connect {
    public partial class StaticIPView : UserControl {
        public StaticIPView() {
            InitializeComponent();
        }

        private void ConstraintsFocusForUSSIntegerUpDown(object sender, RoutedEventArgs e) {
            ValidateUssAddress();
        }

        private void ConstraintsValueForUSSIntegerUpDown(object sender, RoutedPropertyChangedEventArgs<object> e) {
            ValidateUssAddress();
        }

        /// <summary>
        /// Both USS handlers call this method, so ValidUss is refreshed when the box loses focus
        /// and when its value changes.
        /// </summary>
        private void ValidateUssAddress() {
            var viewModel = (DataContext as StaticIPViewModel);
            if (viewModel == null) return;
            // A count of zero means valid; one failing rule gives a count of 1 and sets ValidUss
            // to false.
            viewModel.ValidUss = Validation.GetErrors(ussAddress).Count == 0;
        }

        private void ConstraintsFocusForTCPIntegerUpDown(object sender, RoutedEventArgs e) {
            ValidateTcpPort();
        }

        private void ConstraintsValueForTCPIntegerUpDown(object sender, RoutedPropertyChangedEventArgs<object> e) {
            ValidateTcpPort();
        }

        /// <summary>
        /// Both TCP handlers call this method, so ValidTcp follows the port box the same way
        /// ValidUss follows the USS box.
        /// </summary>
        private void ValidateTcpPort() {
            var viewModel = (DataContext as StaticIPViewModel);
            if (viewModel == null) return;
            viewModel.ValidTcp = Validation.GetErrors(tcpPortName).Count == 0;
        }

        private void TbHostName_LostFocus(object sender, RoutedEventArgs e)
        {
            var tbx = (sender as TextBox);
            tbx.Text = tbx.Text;
        }

        private void PortCBO_LostFocus(object sender, RoutedEventArgs e)
        {
            var cbx = (sender as ComboBox);
            cbx.SelectedItem = cbx.SelectedItem;
        }

        private void TbHostName_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var tbx = (sender as TextBox);
            tbx.Text = tbx.Text;
            tbx.Focus();
            // The host name's validation marks are cleared only while cbUrl is checked.
            if (cbUrl.IsChecked.Value)
            {
                Validation.ClearInvalid(tbx.GetBindingExpression(TextBox.TextProperty));
            }
        }

        private void CbCOMPort_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var cbx = (sender as ComboBox);
            cbx.SelectedItem = cbx.SelectedItem;
            if (!rbCom.IsChecked.Value || rbCom.IsChecked.Value)
            {
                Validation.ClearInvalid(cbx.GetBindingExpression(ComboBox.SelectedItemProperty));
            }
        }

        private void PortCBO_MouseEvent(object sender, MouseButtonEventArgs e)
        {
            var cbx = (sender as ComboBox);
            cbx.SelectedItem = cbx.SelectedItem;
            // GetBindingExpression returns null when SelectedItem has no binding, so this check
            // limits ClearInvalid to bound boxes.
            if(cbx.GetBindingExpression(ComboBox.SelectedItemProperty) != null)
            {
                Validation.ClearInvalid(cbx.GetBindingExpression(ComboBox.SelectedItemProperty));
            }
        }
    }
}
