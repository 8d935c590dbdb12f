/*
 * Backs the sub view that StatusViewModel selects for operating-state code 1. It supplies twelve
 * parameter adapters for the owner to read. After each read it turns their raw values into enum
 * statuses, a DC status message, grid-check detail text and a DC voltage visibility flag. The
 * owner collects the adapters through AppendParameter and then calls ParameterUpdatedCallback once
 * values have arrived. The clearance command writes one adapter back to the connected inverter.
 */
using ComDLL.Device.DeviceParameters;
using Galaxy.Constants;
using Galaxy.WPF;
using InverterConfig.Converters;
using InverterConfig.Core;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Enums;
using InverterConfig.UI.MainWindow;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace InverterConfig.UI.ActualData.StateStatusViews
{
    public class StateStatusViewStandbyModel : StateStatusViewModelBase
    {
        

        #region Backing Fields

        /// <summary>
        /// Decoded status values, copied from the raw adapters by the SetLocal methods. Each stays
        /// None until its adapter has a Parameter, and it keeps its last value whenever a later
        /// read leaves that Parameter null.
        /// </summary>
        private UserClearance isClearanceGivenByUser = InverterConfig.Enums.UserClearance.None;
        private ACStatus actualAcStatus = ACStatus.None;
        private DCStatus actualDcStatus = DCStatus.None;
        private TemperatureStatus actualTemperatureStatus = TemperatureStatus.None;
        /// <summary>
        /// Derived display values, recomputed from the adapters in ParameterUpdatedCallback.
        /// </summary>
        private bool isDcVoltageVisible;
        private string actualDcStatusText = "";
        private string gridCheckValueText = "";

        #endregion

        #region Properties for UI

        public UserClearance IsClearanceGivenByUser
        {
            get
            {
                return isClearanceGivenByUser;
            }
            set
            {
                isClearanceGivenByUser = value;
                RaisePropertyChanged("IsClearanceGivenByUser");
            }
        }

        public ACStatus ActualAcStatus
        {
            get
            {
                return actualAcStatus;
            }
            set
            {
                actualAcStatus = value;
                RaisePropertyChanged("ActualAcStatus");
            }
        }

        

        public DCStatus ActualDcStatus
        {
            get
            {
                return actualDcStatus;
            }
            set
            {
                actualDcStatus = value;
                RaisePropertyChanged("ActualDcStatus");
            }
        }

        public TemperatureStatus ActualTemperatureStatus
        {
            get
            {
               return actualTemperatureStatus; 
            }
            set
            {
                actualTemperatureStatus = value;
                RaisePropertyChanged("ActualTemperatureStatus");
            }
        }

        public string ActualDcStatusText
        {
            get
            {
                return actualDcStatusText;
            }
            set
            {
                actualDcStatusText = value;
                RaisePropertyChanged("ActualDcStatusText");
            }
        }

        #region Relevant Errors

        public bool IsDcVoltageVisible
        {
            get
            {
                return isDcVoltageVisible;
            }
            set
            {
                isDcVoltageVisible = value;
                RaisePropertyChanged("IsDcVoltageVisible");
            }
        }

        public string GridCheckValueText
        {
            get
            {
                return gridCheckValueText;
            }
            set
            {
                gridCheckValueText = value;
                RaisePropertyChanged("GridCheckValueText");
            }
        }
        #endregion


        #endregion

        #region Control Adapters

        /// <summary>
        /// Adapters this panel asks the owner to read. Several share a parameter id and differ only
        /// in the second argument, the index. Examples are the three line voltages and the four
        /// values under id 1500, so each index is read and held as a separate adapter.
        /// </summary>
        public UintParameterAdapter UserClearance { get; } = new UintParameterAdapter(990, (ushort)0);
        public FloatParameterAdapter DcVoltage { get; } = new FloatParameterAdapter(1104, 0);
        public FloatParameterAdapter LineVoltage1 { get; } = new FloatParameterAdapter(Galaxy.Constants.SolSRFirmwareParameters.EffectiveLineVoltage.Id, 1);
        public FloatParameterAdapter LineVoltage2 { get; } = new FloatParameterAdapter(Galaxy.Constants.SolSRFirmwareParameters.EffectiveLineVoltage.Id, 2);
        public FloatParameterAdapter LineVoltage3 { get; } = new FloatParameterAdapter(Galaxy.Constants.SolSRFirmwareParameters.EffectiveLineVoltage.Id, 3);
        public FloatParameterAdapter FrequencyAverage { get; } = new FloatParameterAdapter(1122, 4);
        public UshortParameterAdapter RemainingReconnectTime { get; } = new UshortParameterAdapter(1500, (ushort)0);
        public UshortParameterAdapter DcStatus { get; } = new UshortParameterAdapter(1500, (ushort)1);
        public UshortParameterAdapter AcStatus { get; } = new UshortParameterAdapter(1500, (ushort)2);
        public UshortParameterAdapter TempStatus { get; } = new UshortParameterAdapter(1500, (ushort)3);
        public UshortParameterAdapter DcMaxThreshold { get; } = new UshortParameterAdapter(1504);
        public FloatParameterAdapter DCActivationThreshold { get; } = new FloatParameterAdapter(1508, 1);

        #endregion

        #region Commands

        /// <summary>
        /// Created lazily on first access and then reused, so every binding receives the same
        /// command instance.
        /// </summary>
        private ICommand userGaveClearanceCommand;
        public ICommand UserGaveClearance
        {
            get
            {
                if (userGaveClearanceCommand == null)
                    userGaveClearanceCommand = new RelayCommand(param => SetUserClearanceExecute());
                return userGaveClearanceCommand;
            }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Gives the DC voltage and both DC thresholds a zero-decimal fixed-point format; the
        /// thresholds' Text is inserted into ActualDcStatusText.
        /// </summary>
        public StateStatusViewStandbyModel()
        {
            DcVoltage.FormatString = "F0";
            DcMaxThreshold.FormatString = "F0";
            DCActivationThreshold.FormatString = "F0";
        }
        #endregion

        /// <summary>
        /// Appends all twelve adapters to the list the owner reads. The decoding methods below
        /// treat an adapter whose Parameter is still null as not yet read and skip it.
        /// </summary>
        public override void AppendParameter(List<IParameterAdapter> inControlsList)
        {
            inControlsList.Add(UserClearance);
            inControlsList.Add(DcVoltage);
            inControlsList.Add(LineVoltage1);
            inControlsList.Add(LineVoltage2);
            inControlsList.Add(LineVoltage3);
            inControlsList.Add(FrequencyAverage);
            inControlsList.Add(RemainingReconnectTime);
            inControlsList.Add(DcStatus);
            inControlsList.Add(AcStatus);
            inControlsList.Add(TempStatus);
            inControlsList.Add(DcMaxThreshold);
            inControlsList.Add(DCActivationThreshold);

        }

        public override void ParameterUpdatedCallback()
        {

            // Order matters: SetLocalInformation must run first, because UpdateActualDcStatusText
            // switches on the ActualDcStatus that it sets. The visibility and grid-check helpers
            // read the raw adapters directly.
            SetLocalInformation();
            UpdateVisiblityDcValue();
            UpdateGridCheckValueText();
            UpdateActualDcStatusText();
           // Notifies every bound property, including adapter properties whose instances never
           // change, so that bindings re-read adapter contents such as Text.
           RaisePropertyChanged("IsClearanceGivenByUser");
           RaisePropertyChanged("ActualAcStatus");
           RaisePropertyChanged("ActualDcStatus");
           RaisePropertyChanged("ActualTemperatureStatus");
           RaisePropertyChanged("ActualDcStatusText");
           RaisePropertyChanged("UserClearance");
           RaisePropertyChanged("DcVoltage");
           RaisePropertyChanged("IsDcVoltageVisible");
           RaisePropertyChanged("LineVoltage1");
           RaisePropertyChanged("LineVoltage2");
           RaisePropertyChanged("LineVoltage3");
           RaisePropertyChanged("FrequencyAverage");
           RaisePropertyChanged("RemainingReconnectTime");
           RaisePropertyChanged("DcStatus");
           RaisePropertyChanged("AcStatus");
           RaisePropertyChanged("TempStatus");
           RaisePropertyChanged("DcMaxThreshold");
           RaisePropertyChanged("DCActivationThreshold");
           RaisePropertyChanged("GridCheckValueText");
           RaisePropertyChanged("IsClearanceGivenByUser");
           RaisePropertyChanged("ActualAcStatus");
           RaisePropertyChanged("ActualDcStatus");
           RaisePropertyChanged("ActualTemperatureStatus");
        }

        /// <summary>
        /// The converter turns ActualDcStatus into text, and that text is then used as a composite
        /// format string with one argument.
        /// </summary>
        private void UpdateActualDcStatusText()
        {
            string actualDcStateTextLocal = "";
            var value = new DcAcTempToSsvStringConverter();
            actualDcStateTextLocal = (string)value.Convert(ActualDcStatus, typeof(string), null, null);

            // Only UnderVoltage and OverVoltage fill in a threshold, the activation threshold or
            // the maximum threshold respectively; every other status clears the message.
            switch (ActualDcStatus)
            {
                case DCStatus.UnderVoltage:
                    ActualDcStatusText = string.Format(actualDcStateTextLocal, DCActivationThreshold.Text);
                    break;
                case DCStatus.OverVoltage:
                    ActualDcStatusText = string.Format(actualDcStateTextLocal, DcMaxThreshold.Text);
                    break;
                default:
                    ActualDcStatusText = "";
                    break;
            }
        }

        /// <summary>
        /// Decodes the four raw status adapters into typed properties; each setter raises its own
        /// change notification.
        /// </summary>
        private void SetLocalInformation()
        {
            SetLocalLocalManualStopStatus();
            SetGridCheckStatus();
            SetLocalDcCheckStatus();
            SetLocalTempCheckStatus();
        }

        /// <summary>
        /// Same pattern as the three methods below: return when the adapter has not been read,
        /// otherwise cast the raw number to the enum. C# does not check that cast against the
        /// defined members, so unknown codes pass through unchanged.
        /// </summary>
        private void SetLocalLocalManualStopStatus()
        {
            var userClearanceParameter = UserClearance.Parameter;
            if (userClearanceParameter == null)
            {
                return;
            }
            int localManualStopInt = (int)(uint)((SimpleParameterValue)userClearanceParameter).Value;
            IsClearanceGivenByUser = (InverterConfig.Enums.UserClearance)localManualStopInt;
        }

        private void SetGridCheckStatus()
        {
            var gridCheckParameter = AcStatus.Parameter;
            if (gridCheckParameter == null)
            {
                return;
            }
            var acStatusInt = (ushort)((SimpleParameterValue)gridCheckParameter).Value;
            ActualAcStatus = (ACStatus)acStatusInt;
        }

        private void SetLocalDcCheckStatus()
        {
            var dcCheckParameter = DcStatus.Parameter;
            if (dcCheckParameter == null)
            {
                return;
            }
            var dcStatusInt = (ushort)((SimpleParameterValue)dcCheckParameter).Value;
            ActualDcStatus = (DCStatus)dcStatusInt;
        }

        private void SetLocalTempCheckStatus()
        {
            var tempCheckParameter = TempStatus.Parameter;
            if (tempCheckParameter == null)
            {
                return;
            }
            var tempStatusInt = (ushort)((SimpleParameterValue)tempCheckParameter).Value;
            ActualTemperatureStatus = (TemperatureStatus)tempStatusInt;
        }

        /// <summary>
        /// Shows the DC voltage only for raw DC status codes 2 and 3, so 3 gives true and 1 gives
        /// false. When the adapter has not been read, the flag keeps its previous value.
        /// </summary>
        private void UpdateVisiblityDcValue()
        {
            if(DcStatus != null && DcStatus.Parameter != null)
            {
                ushort DcStatusValue = (ushort)((SimpleParameterValue)DcStatus.Parameter).Value;
                IsDcVoltageVisible = DcStatusValue == 0x02 || DcStatusValue == 0x03;
            }

        }

        /// <summary>
        /// Picks detail text from the raw AcStatus code. Code 1 gives the reconnect countdown, 2
        /// the lowest line voltage, 3 the highest, and 4 and 5 the average frequency. Code 0 and
        /// unknown codes clear the text, while an unread adapter leaves the previous text in place.
        /// </summary>
        private void UpdateGridCheckValueText()
        {
            if (AcStatus == null || AcStatus.Parameter == null)
                return;
            switch ((ushort)((SimpleParameterValue)AcStatus.Parameter).Value)
            {
                case 0x00:
                    GridCheckValueText = "";
                    break;
                case 0x01:
                    GridCheckValueText = remainTimeString();
                    break;
                case 0x02:
                    GridCheckValueText = minVoltageString();
                    break;
                case 0x03:
                    GridCheckValueText = maxVoltageString();
                    break;
                case 0x04:
                    GridCheckValueText = frequencyString();
                    break;
                case 0x05:
                    GridCheckValueText = frequencyString();
                    break;
                default:
                    GridCheckValueText = "";
                    break;
            }
        }

        /// <summary>
        /// Appends a seconds unit to the adapter's formatted Text, and reports 0 s when the
        /// remaining time has not been read.
        /// </summary>
        private string remainTimeString()
        {
            if (RemainingReconnectTime == null || RemainingReconnectTime.Parameter == null)
                return "0 s";

            return RemainingReconnectTime.Text + " s";
        }

        /// <summary>
        /// Returns a single space when any phase is unread; otherwise returns the smallest of the
        /// three. Example: 229.6, 231.2 and 230.4 → voltage1 is not above either of the others → N0
        /// rounds it to "230 V", with digit grouping following the current culture.
        /// </summary>
        private string minVoltageString()
        {
            if (LineVoltage1 == null || LineVoltage1.Parameter == null)
                return " ";

            if (LineVoltage2 == null || LineVoltage2.Parameter == null)
                return " ";

            if (LineVoltage3 == null || LineVoltage3.Parameter == null)
                return " ";

            float voltage1 = (float)((SimpleParameterValue)LineVoltage1.Parameter).Value;
            float voltage2 = (float)((SimpleParameterValue)LineVoltage2.Parameter).Value;
            float voltage3 = (float)((SimpleParameterValue)LineVoltage3.Parameter).Value;

            float minVoltage;

            // Ties resolve to the earlier phase, which yields the same value anyway.
            if (voltage1 <= voltage2 && voltage1 <= voltage3)
            {
                minVoltage = voltage1;
            }
            else if (voltage2 <= voltage3)
            {
                minVoltage = voltage2;
            }
            else
            {
                minVoltage = voltage3;
            }

            return minVoltage.ToString("N0") + " V";
        }

        /// <summary>
        /// Mirror of minVoltageString using &gt;=. For 229.6, 231.2 and 230.4, voltage1 fails the
        /// first test and voltage2 &gt;= voltage3 holds, so the result is "231 V".
        /// </summary>
        private string maxVoltageString()
        {
            if (LineVoltage1 == null || LineVoltage1.Parameter == null)
                return " ";

            if (LineVoltage2 == null || LineVoltage2.Parameter == null)
                return " ";

            if (LineVoltage3 == null || LineVoltage3.Parameter == null)
                return " ";

            float voltage1 = (float)((SimpleParameterValue)LineVoltage1.Parameter).Value;
            float voltage2 = (float)((SimpleParameterValue)LineVoltage2.Parameter).Value;
            float voltage3 = (float)((SimpleParameterValue)LineVoltage3.Parameter).Value;

            float maxVoltage;

            if (voltage1 >= voltage2 && voltage1 >= voltage3)
            {
                maxVoltage = voltage1;
            }
            else if (voltage2 >= voltage3)
            {
                maxVoltage = voltage2;
            }
            else
            {
                maxVoltage = voltage3;
            }

            return maxVoltage.ToString("N0") + " V";
        }

        /// <summary>
        /// Uses the adapter's own formatted Text, whereas the voltage helpers format the raw float
        /// themselves with N0.
        /// </summary>
        private string frequencyString()
        {
            if (FrequencyAverage == null || FrequencyAverage.Parameter == null)
                return " ";

            return FrequencyAverage.Text + " Hz";
        }

        /// <summary>
        /// Writes 1 into the clearance adapter and saves it to the inverter of the main window's
        /// current connection; the cast throws if the main window is not a MainWindow. The field
        /// behind IsClearanceGivenByUser is not changed here, so the notification re-reads the old
        /// value until the next ParameterUpdatedCallback decodes the read-back parameter.
        /// </summary>
        private void SetUserClearanceExecute()
        {
            MainWindowViewModel viewModel = ((MainWindow.MainWindow)Application.Current.MainWindow).GetViewModel();
            UserClearance.ControlValue = 1;
            UserClearance.Save(viewModel.Connection.Inverter);
            RaisePropertyChanged("IsClearanceGivenByUser");
        }

    }
}
