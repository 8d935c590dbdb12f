/*
 * Binding model for one reactive-power characteristic. It pairs a display name and a
 * ReactivePowerMode with the settings view model that edits that characteristic. Each setter
 * raises PropertyChanged under its own property name so bound views refresh.
 */
using InverterConfig.Core.Enums;

namespace InverterConfig.UI.ReactivePower
{
	public class CharacteristicTypeViewModel : InverterConfigViewModelBase
	{
		private string characteristicName;

		private ReactivePowerMode operatingMode;
		private LinearInterpolationSettingsViewModel characteristicSettingsViewModel;

		public string CharacteristicName
		{
			get
			{
				return characteristicName;
			}
			set
			{
				characteristicName = value;
				RaisePropertyChanged("CharacteristicName");
            }

		}

		public ReactivePowerMode OperatingMode
		{
			get
			{
				return operatingMode;
			}
			set
			{
				operatingMode = value;
				RaisePropertyChanged("OperatingMode");
            }
		}

		/// <summary>
		/// Typed as the base settings class, so it can also hold a HysteresisSettingsViewModel.
		/// </summary>
		public LinearInterpolationSettingsViewModel CharacteristicSettingsViewModel
		{
			get
			{
				return characteristicSettingsViewModel;
			}
			set
			{
				characteristicSettingsViewModel = value;
				RaisePropertyChanged("CharacteristicSettingsViewModel");
			}
		}
    }
}
