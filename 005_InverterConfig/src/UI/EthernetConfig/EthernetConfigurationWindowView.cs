/*
 * Code-behind for a view control whose constructor only loads its markup-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace InverterConfig.UI.EthernetConfig
{
	public partial class EthernetConfigurationWindowView : ViewControlBase
	{
		public EthernetConfigurationWindowView()
		{
			this.InitializeComponent();
		}
	}
}
