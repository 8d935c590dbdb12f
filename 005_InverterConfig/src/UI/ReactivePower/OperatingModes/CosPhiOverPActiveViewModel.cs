/*
 * Backs the cos phi over active power mode. It holds a characteristic curve child view model
 * (parameter 1014, with 0 as the base and 10 as the increment of its rated values) plus three
 * lock-in parameters that are created during ReadFill. Changes to the lock-in activation value
 * choose the concrete mode value. OpenGraphWindow passes the curve's extended Y points through the
 * chart factory to the CosPhiOverPGraphWindow.
 */
using System.ComponentModel;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.UI.Chart;
using log4net;

namespace InverterConfig.UI.ReactivePower.OperatingModes
{

	public class CosPhiOverPActiveViewModel : OperatingModeViewModelBase
	{
		private CharacteristicCurveViewModel cosPhiPowerCharacteristic;
		/// <summary>
		/// These three adapters stay null until ReadFill runs FillLockActivationParameters.
		/// </summary>
		private SavingParameterAdapter activationTreshold;
		private SavingParameterAdapter deactivationTreshold;
		private SavingParameterAdapter lockInActivation;
        
		/// <summary>
		/// OperatingModeValue is not set here; LockInActivation_PropertyChanged chooses it once the
		/// lock-in value changes.
		/// </summary>
		public CosPhiOverPActiveViewModel(Core.Connection connection) : base(connection)
		{
			OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_CosPhiOverPActive;
			HasGraph = true;
			
			CosPhiPowerCharacteristic = new CharacteristicCurveViewModel
			                            	{
			                            		Connection = connection,
			                            		RatedValueTitle = Resources.ReactivePowerSettingsWindow.RatedPowerField,
			                            		RatedValueBase = 0,
			                            		RatedValueIncrement = 10,
			                            		CharacteristicPNU = 1014
			                            	};
			ChildViewModels.Add(CosPhiPowerCharacteristic);
        }

		#region Properties

		public CharacteristicCurveViewModel CosPhiPowerCharacteristic
		{
			get { return cosPhiPowerCharacteristic; }
			set
			{
				cosPhiPowerCharacteristic = value;
				RaisePropertyChanged("CosPhiPowerCharacteristic");
			}
		}

		public SavingParameterAdapter ActivationTreshold
		{
			get { return activationTreshold; }
			set
			{
				activationTreshold = value;
				RaisePropertyChanged("ActivationTreshold");
			}
		}

		public SavingParameterAdapter DeactivationTreshold
		{
			get { return deactivationTreshold; }
			set
			{
				deactivationTreshold = value;
				RaisePropertyChanged("DeactivationTreshold");
			}
		}

		public SavingParameterAdapter LockInActivation
		{
			get { return lockInActivation; }
			set
			{
				lockInActivation = value;
				RaisePropertyChanged("LockInActivation");
			}
		}
		#endregion

		/// <summary>
		/// The base fill runs first; then the lock-in adapters are created and added to
		/// ControlsList.
		/// </summary>
		protected override void ReadFill()
		{
			base.ReadFill();
			FillLockActivationParameters();
		}

        /// <summary>
        /// The mode name and the curve's rated-value title both come from resources, so both are
        /// reassigned after a language change.
        /// </summary>
        public override void UpdateLanguageSettings()
        {
            base.UpdateLanguageSettings();
            OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_CosPhiOverPActive;
            CosPhiPowerCharacteristic.RatedValueTitle = Resources.ReactivePowerSettingsWindow.RatedPowerField;
        }


		private void FillLockActivationParameters()
		{
			// The activation and deactivation thresholds are sub-indices 0 and 1 of parameter
			// 1015; the lock-in activation is parameter 1016, sub-index 0.
			ActivationTreshold = new UintParameterAdapter(1015, 0);
			DeactivationTreshold = new UintParameterAdapter(1015, 1);
			LockInActivation = new UshortParameterAdapter(1016, 0);
			((ReadingParameterAdapter)LockInActivation).PropertyChanged += LockInActivation_PropertyChanged;

			// Each ReadFill creates fresh adapters and appends them to ControlsList.
			ControlsList.AddRange(new[] { ActivationTreshold, DeactivationTreshold, LockInActivation });
		}

		/// <summary>
		/// Reacts only to ControlValue changes. A value of 0 maps to
		/// CosPhiOverPActivePromptTriggerOnly, and any other value, for example 1, maps to
		/// CosPhiOverPActive.
		/// </summary>
		private void LockInActivation_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "ControlValue")
			{
				OperatingModeValue = ((ReadingParameterAdapter) LockInActivation).ControlValue == 0
				                     	? Core.Enums.ReactivePowerMode.CosPhiOverPActivePromptTriggerOnly :
				                     		Core.Enums.ReactivePowerMode.CosPhiOverPActive;
			}
            
		}

		/// <summary>
		/// Base handling runs first. The factory then wraps the arguments object, and the request
		/// service opens the CosPhiOverPGraphWindow with the curve's current ExtendedYPoints.
		/// </summary>
		protected override void OpenGraphWindow()
		{
			base.OpenGraphWindow();
			var chartArguments = new CosPhiOverPChartArguments
			{
				ExtendedYPoints = CosPhiPowerCharacteristic.ExtendedYPoints
			};
			ChartWindowViewModelArguments cwmArguments =
				ChartWindowViewModelFactory.CreateChartWindowViewModelArguments(chartArguments);

			requestService.OpenWindow(WindowDescriptors.CosPhiOverPGraphWindow, cwmArguments);
		}
	}
}
