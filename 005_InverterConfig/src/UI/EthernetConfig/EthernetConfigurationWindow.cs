/*
 * Code-behind for a window that, once loaded, asks its view model to read parameters without
 * blocking the UI thread.
 */
using System;
using System.Windows;

namespace InverterConfig.UI.EthernetConfig
{
	public partial class EthernetConfigurationWindow : InverterConfigWindowBase
	{
		public EthernetConfigurationWindow()
		{
			this.InitializeComponent();
		}

		private void ipSettingsWindow_Loaded(object sender, RoutedEventArgs e)
		{
			EthernetConfigurationViewModel vm = base.DataContext as EthernetConfigurationViewModel;
			// The read runs on a worker task so the window stays responsive while it completes.
			System.Threading.Tasks.Task.Factory.StartNew(delegate
			{
				// Cursor changes go through the Dispatcher because Mouse.OverrideCursor must be
				// set on the UI thread.
				base.Dispatcher.Invoke(new Action(delegate
				{
					System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
				}));
				vm.ReadParameters();
				base.Dispatcher.Invoke(new Action(delegate
				{
					System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
				}));
			});
		}
	}
}
