/*
 * Code-behind for the hysteresis chart window; it waits for SourceInitialized, which WPF raises
 * once the native window exists, before hiding the minimize and maximize buttons.
 */
using InverterConfig.Helpers;

namespace InverterConfig.UI.ReactivePower
{
	public partial class HysteresisChartWindow : InverterConfigWindowBase
	{
		public HysteresisChartWindow()
		{
			this.InitializeComponent();

			//onemogočanje minimiziranja in maximiziranja
			this.SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
		}
	}
}
