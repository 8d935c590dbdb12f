/*
 * Code-behind for SystemOfUnitsWindowView, a ViewControlBase control whose constructor only builds
 * its XAML-defined content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using InverterConfig.Core;
using CommandLine;
using CommandLine.Text;

namespace InverterConfig.UI.SystemOfUnits
{
	/// <summary>
	/// Interaction logic for SystemOfUnitsWindowView.xaml
	/// </summary>
	public partial class SystemOfUnitsWindowView : ViewControlBase
	{
		public SystemOfUnitsWindowView()
		{
			InitializeComponent();
		}
	}
}
