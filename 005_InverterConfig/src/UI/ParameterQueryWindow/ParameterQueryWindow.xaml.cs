/*
 * Code-behind for a WPF window that does nothing beyond loading the content declared in its XAML
 * markup.
 */
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using InverterConfig.UI;

namespace InverterConfig.UI.ParameterQueryWindow
{
    /// <summary>
    /// ParameterQueryWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ParameterQueryWindow : InverterConfigWindowBase
    {
        public ParameterQueryWindow()
        {
            // Builds the controls declared in the XAML, which cannot be used before this call.
            InitializeComponent();
        }
    }
}
