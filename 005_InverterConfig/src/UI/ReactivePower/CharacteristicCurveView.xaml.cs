/*
 * Code-behind for a plain UserControl, not a ViewControlBase like its sibling views; the
 * constructor only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace InverterConfig.UI.ReactivePower
{
    /// <summary>
    /// Interaction logic for CharacteristicCurveView.xaml
    /// </summary>
    public partial class CharacteristicCurveView : UserControl
    {
        public CharacteristicCurveView()
        {
            InitializeComponent();
        }
    }
}
