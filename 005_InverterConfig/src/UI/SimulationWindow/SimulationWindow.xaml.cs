/*
 * Code-behind for another WPF window that likewise only loads the content declared in its XAML
 * markup.
 */
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using InverterConfig.UI;

namespace InverterConfig.UI.SimulationWindow
{
    /// <summary>
    /// Interaction logic for SimulationWindow.xaml
    /// </summary>
    public partial class SimulationWindow : InverterConfigWindowBase
    {
        public SimulationWindow()
        {
            // Generated from the XAML; without this call the window would show none of its
            // declared content.
            InitializeComponent();
        }
    }
}
