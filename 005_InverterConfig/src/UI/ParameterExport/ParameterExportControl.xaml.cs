/*
 * Code-behind for the parameter export view; it only builds the XAML-defined content in its
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace InverterConfig.UI.ParameterExport
{
    /// <summary>
    /// Interaction logic for ParameterExportControl.xaml
    /// </summary>
    public partial class ParameterExportControl : ViewControlBase
    {
        public ParameterExportControl()
        {
            InitializeComponent();
        }
    }
}
