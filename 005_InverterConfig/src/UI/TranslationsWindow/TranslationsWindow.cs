/*
 * Code-behind for a window whose constructor only loads its markup.
 */
using System.Windows;

namespace InverterConfig.UI.TranslationsWindow
{
	public partial class TranslationsWindow : InverterConfigWindowBase
	{
		public TranslationsWindow()
		{
			this.InitializeComponent();
		}
	}
}
