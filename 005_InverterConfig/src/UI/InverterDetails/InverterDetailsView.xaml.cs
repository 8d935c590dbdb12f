/*
 * Code-behind for a view control derived from ViewControlBase; its constructor only builds the
 * content declared in the paired XAML.
 */
using InverterConfig.Core;
using System.Windows;
using System.Windows.Controls;

namespace InverterConfig.UI.InverterDetails
{
    /// <summary>
    /// Interaction logic for InverterDetailsView.xaml
    /// </summary>
    public partial class InverterDetailsView : ViewControlBase
    {
        public InverterDetailsView()
        {
            InitializeComponent();
        }
    }
}
