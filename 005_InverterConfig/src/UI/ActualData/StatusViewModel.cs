/*
 * Drives the status page. Each read fetches the current operating state, directional mode, active
 * derating function and power setpoint, and turns them into a localized state text. It then
 * chooses one of five sub view models to show the details. The chosen sub model contributes its
 * own adapters during ReadFillSpecific, so after a switch the read fill is forced to run again.
 * The data stays flagged as not up to date until a read with the new adapters completes.
 * ReadFinalize keeps a fixed order: base finalize, state text, sub model selection, then the sub
 * model's update callback.
 */
using ComDLL.Device.DeviceParameters;
using Galaxy.Constants;
using Galaxy.WPF;
using InverterConfig.Core;
using InverterConfig.Core.Entities;
using InverterConfig.Core.Enums;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Core.Utils;
using InverterConfig.UI.ActualData.StateStatusViews;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace InverterConfig.UI.ActualData
{
    public class StatusViewModel : ActualDataViewModelBase
    {

        /// <summary>
        /// Each member's value is used as an index into StateStatusViewItems, so the declaration
        /// order must match the order of the collection built in the constructor.
        /// </summary>
        private enum StateStatusViewTyp
        {
            eStateStatusViewNothingModel = 0,
            eStateStatusViewFaultModel,
            eStateStatusViewNoGridcodeModel,
            eStateStatusViewOperationModel,
            eStateStatusViewStandbyModel,
        };

        private ObservableCollection<StateStatusViewModelBase> stateStatusViewItems;
        private string currentOperatingStateText = "";

        private StateStatusViewModelBase currentStateStatusViewModel;
        /// <summary>
        /// Starts at the default value 0, the Nothing view, which matches the initial
        /// CurrentStateStatusViewModel. The first read therefore counts as a switch only when a
        /// different view is chosen.
        /// </summary>
        private StateStatusViewTyp currentStateStatusViewTyp;

        public ObservableCollection<StateStatusViewModelBase> StateStatusViewItems
        {
            get
            {
                return this.stateStatusViewItems;
            }
            set
            {
                this.stateStatusViewItems = value;
                RaisePropertyChanged("StateStatusViewItems");
            }
        }

        public string CurrentOperatingStateText
        {
            get
            {
                return this.currentOperatingStateText;
            }
            set
            {
                this.currentOperatingStateText = value;
                RaisePropertyChanged("CurrentOperatingStateText");
            }
        }

        public StateStatusViewModelBase CurrentStateStatusViewModel
        {
            get
            {
                return this.currentStateStatusViewModel;
            }
            set
            {
                currentStateStatusViewModel = value;
                RaisePropertyChanged("CurrentStateStatusViewModel");
            }
        }

        #region Control Adapters

        /// <summary>
        /// These four are read on every cycle through ReadFillSpecific and feed the sub view
        /// selection and the operating-state text.
        /// </summary>
        private IntParameterAdapter CurrentOperatingState { get; } = new IntParameterAdapter(SolSRFirmwareParameters.CurrentOperatingState.Id, SolSRFirmwareParameters.CurrentOperatingState.Index.Default);
        private IntParameterAdapter DirectionalMode { get; } = new IntParameterAdapter(1766, 0);
        private IntParameterAdapter ActiveDeratingFunction { get; } = new IntParameterAdapter(SolSRFirmwareParameters.ActiveDerateFunction.Id, SolSRFirmwareParameters.ActiveDerateFunction.Index.ActivePower);
        private FloatParameterAdapter PowerSetpoints { get; } = new FloatParameterAdapter(SolSRFirmwareParameters.PowerSetpoint.Id, SolSRFirmwareParameters.PowerSetpoint.Index.Default);
        public UintParameterAdapter UserClearance { get; } = new UintParameterAdapter(990, (ushort)0);
        public FloatParameterAdapter DcVoltage { get; } = new FloatParameterAdapter(1104, 0);
        public FloatParameterAdapter LineVoltage1 { get; } = new FloatParameterAdapter(SolSRFirmwareParameters.EffectiveLineVoltage.Id, 1);
        public FloatParameterAdapter LineVoltage2 { get; } = new FloatParameterAdapter(SolSRFirmwareParameters.EffectiveLineVoltage.Id, 2);
        public FloatParameterAdapter LineVoltage3 { get; } = new FloatParameterAdapter(SolSRFirmwareParameters.EffectiveLineVoltage.Id, 3);
        public FloatParameterAdapter FrequencyAverage { get; } = new FloatParameterAdapter(1122, 4);
        public UshortParameterAdapter RemainingReconnectTime { get; } = new UshortParameterAdapter(1500, (ushort)0);
        public UshortParameterAdapter DcStatus { get; } = new UshortParameterAdapter(1500, (ushort)1);
        public UshortParameterAdapter AcStatus { get; } = new UshortParameterAdapter(1500, (ushort)2);
        public UshortParameterAdapter TempStatus { get; } = new UshortParameterAdapter(1500, (ushort)3);

        #endregion

        /// <summary>
        /// Builds one instance of each sub model up front and reuses them across switches, so each
        /// keeps its decoded values while it is not shown.
        /// </summary>
        public StatusViewModel(Connection connection)
            : base(connection, 2, 255)
        {
            this.Name = Resources.MainWindow.ActualInverterValuesEnumStatus;

            this.StateStatusViewItems = new ObservableCollection<StateStatusViewModelBase>()
            {
                new StateStatusViewNothingModel(),
                new StateStatusViewFaultModel(),
                new StateStatusViewNoGridcodeModel(),
                new StateStatusViewOperationModel(),
                new StateStatusViewStandbyModel()
            };
            CurrentStateStatusViewModel = this.StateStatusViewItems[(int) StateStatusViewTyp.eStateStatusViewNothingModel];
        }

        public override void UpdateLanguageSettings()
        {
            base.UpdateLanguageSettings();
            Name = Resources.MainWindow.ActualInverterValuesEnumStatus;

            // Relabels the adapters already in the read list for the new culture; nothing is done
            // while no list exists.
            if (ControlsList != null)
            {
                ControlsList.ChangeLanguage(CultureLanguage);
            }
        }

        protected override void InitializeColumnWidth()
        {
        }

        /// <summary>
        /// The four state adapters go in first, followed by whatever the current sub model appends.
        /// Only the current sub model is asked, which is why a switch clears readFillExecuted in
        /// SetCurrentStateStatusViewModel.
        /// </summary>
        protected override void ReadFillSpecific()
        {
            ControlsList.Add(CurrentOperatingState);
            ControlsList.Add(DirectionalMode);
            ControlsList.Add(ActiveDeratingFunction);
            ControlsList.Add(PowerSetpoints);
            CurrentStateStatusViewModel.AppendParameter(ControlsList);
        }

        protected override void ReadFinalize()
        {
            // Any exception during decoding, such as a null Parameter reaching
            // DetermineOperatingState, is caught here and shown in a message box instead of
            // propagating.
            try
            {
                base.ReadFinalize();
                SetCurrentOperatingStateText();
                var viewChanged = SetCurrentStateStatusViewModel();
                // On a switch, the new sub model's adapters were not part of this read, so it
                // updates from whatever they last held.
                CurrentStateStatusViewModel.ParameterUpdatedCallback();
                // After a switch the data stays flagged as not up to date, because this read
                // lacked the new sub model's adapters.
                IsDataUptodate = !viewChanged;
            }catch(Exception ex)
            {
                MessageBox.Show("Unexpected behaviour: " + ex.ToString());
            }
        }

        private bool SetCurrentStateStatusViewModel()
        {
            var viewChanged = false;
            var newViewTyp = GetNewStateStatusView();

            if (newViewTyp != this.currentStateStatusViewTyp)
            {
                viewChanged = true;
                this.currentStateStatusViewTyp = newViewTyp;
                this.CurrentStateStatusViewModel = StateStatusViewItems[(int)newViewTyp];
                this.readFillExecuted = false;//damit readFill ausgeführt wird.
                IsDataUptodate = false;
            }
            return viewChanged;
        }

        /// <summary>
        /// Maps the operating-state code to a sub view: 4 → operation, 1 → standby, 6 and 7 →
        /// fault, 9 → no grid code. Any other code, or no value read yet, falls back to the Nothing
        /// view.
        /// </summary>
        private StateStatusViewTyp GetNewStateStatusView()
        {
            var currentOperatingParameter = CurrentOperatingState.Parameter;
            if (currentOperatingParameter == null)
            {
                return StateStatusViewTyp.eStateStatusViewNothingModel;
            }

            // The raw value is cast through byte, so the mapping only ever sees codes 0 to 255.
            int currentOperatingValue = (byte)((SimpleParameterValue)currentOperatingParameter).Value;
            if (4 == currentOperatingValue)
            {
                return StateStatusViewTyp.eStateStatusViewOperationModel;
            }
            else if (1 == currentOperatingValue)
            {
                return StateStatusViewTyp.eStateStatusViewStandbyModel;
            }
            else if (6 == currentOperatingValue)
            {
                return StateStatusViewTyp.eStateStatusViewFaultModel;
            }
            else if (7 == currentOperatingValue)
            {
                return StateStatusViewTyp.eStateStatusViewFaultModel;
            }
            else if (9 == currentOperatingValue)
            {
                return StateStatusViewTyp.eStateStatusViewNoGridcodeModel;
            }
            else
            {
                return StateStatusViewTyp.eStateStatusViewNothingModel;
            }
        }

        /// <summary>
        /// Keeps the previous text when the state has not been read. For every code except 4,
        /// Enum.Parse on the decimal string yields the InverterStateV4 value with that number, even
        /// if no member is defined for it.
        /// </summary>
        private void SetCurrentOperatingStateText()
        {
            var currentOperatingParameter = CurrentOperatingState.Parameter;
            if (currentOperatingParameter == null)
            {
                return;
            }
            int currentOperatingInt = (byte)((SimpleParameterValue)currentOperatingParameter).Value;

            InverterStateV4 currentOperatingStateTextLocal;
            // when currentOperatingIndex == 4 then it is in the operating mode see ActiveDerating and DirectionalMode
            if (4 != currentOperatingInt)
            {
                currentOperatingStateTextLocal = (InverterStateV4)Enum.Parse(typeof(InverterStateV4), currentOperatingInt.ToString());
            }
            else
            {
                currentOperatingStateTextLocal = DetermineOperatingState();
            }

            CurrentOperatingStateText = currentOperatingStateTextLocal.GetDisplayName(typeof(Resources.InverterStateV4));
        }


        /// <summary>
        /// Each of the three Parameters must be present, because a null would throw on Value.
        /// Derating counts as active only for values other than 0 and 1. A setpoint of exactly 0
        /// counts as charging, and when directional mode is off the setpoint is ignored. Example:
        /// directional 1, derating 1, setpoint -500 → derating inactive, directional active,
        /// setpoint negative → CircuitryForceDischargeOperation.
        /// </summary>
        private InverterStateV4 DetermineOperatingState()
        {
            var directionalModeLocal = (SimpleParameterValue)DirectionalMode.Parameter;
            var activeDeratingLocal = (SimpleParameterValue)ActiveDeratingFunction.Parameter;
            var powerSetpointLocal = (SimpleParameterValue)PowerSetpoints.Parameter;

            bool isDirectionalModeActive = (uint)directionalModeLocal.Value != 0;
            bool isActiveDeratingActive = ((uint)activeDeratingLocal.Value != 0) && !(0x01 == (uint)activeDeratingLocal.Value);
            var powerSetpoint = (float)powerSetpointLocal.Value;



            if (!isDirectionalModeActive && !isActiveDeratingActive)
            {
                return InverterStateV4.eInverterStateV4NormalOperation;
            }
            else if (!isDirectionalModeActive && isActiveDeratingActive)
            {
                return InverterStateV4.eInverterStateV4ForcedOperation;
            }
            else if (isDirectionalModeActive && !isActiveDeratingActive && powerSetpoint >= 0)
            {
                return InverterStateV4.eInverterStateV4CircuitryForceChargeOPeration;
            }
            else if (isDirectionalModeActive && !isActiveDeratingActive)
            {
                return InverterStateV4.eInverterStateV4CircuitryForceDischargeOperation;
            }
            else if (isDirectionalModeActive && isActiveDeratingActive && powerSetpoint >= 0)
            {
                return InverterStateV4.eInverterStateV4ExtendetForceChargeOperation;
            }
            else // isDirectionalModeActive && isActiveDeratingActive && powerSetpoint < 0
            {
                return InverterStateV4.eInverterStateV4ExtendedForceDischargingOperation;
            }
        }

        /// <summary>
        /// Each selection clears the up-to-date flag; only a completed ReadFinalize without a view
        /// switch sets it again.
        /// </summary>
        public override void OnSelection()
        {
            IsDataUptodate = false;
        }

    }
}
