/*
 * Drives the operation-state status view. It registers four parameter adapters for reading, and
 * once all of them are read it turns their raw values into bindable state.
 * ParameterUpdatedCallback uses the reactive power setpoint, selected reactive power mode, active
 * derating function and delivered power to derive visibility flags, enum values and the phase
 * angle text. AppendParameter has to run first so the adapters hold values, and the callback then
 * raises change notifications for every displayed property.
 */
using ComDLL.Device.DeviceParameters;
using Galaxy.Constants;
using InverterConfig.Core.Enums;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Enums;
using System;
using System.Collections.Generic;

namespace InverterConfig.UI.ActualData.StateStatusViews
{
    /// <summary>
    /// CustomViewModel used when the inverter is ready to use.
    /// </summary>
    internal class StateStatusViewOperationModel : StateStatusViewModelBase
    {
        /// <summary>
        /// Shown until the first callback computes an angle. It stays unchanged whenever the
        /// setpoint or power parameter is missing.
        /// </summary>
        private string phiText = "0";

        public string PhiText
        {
            get { return phiText; }
            set
            {
                phiText = value;
                RaisePropertyChanged("PhiText");
            }
        }

        #region Visiblity
        private bool isReactivePowerVisible;

        /// <summary>
        /// Controls the visibilit of the reactive power derating section (the red bar)
        /// </summary>
        public bool IsReactivePowerVisible
        {
            get { return isReactivePowerVisible; }
            set
            {
                isReactivePowerVisible = value;
                RaisePropertyChanged("IsReactivePowerVisible");
            }
        }

        private bool isThrottledVisible;

        /// <summary>
        /// Controls the visibility of any label that displayes the active derating function
        /// </summary>
        public bool IsThrottledVisible
        {
            get { return isThrottledVisible; }
            set
            {
                isThrottledVisible = value;
                RaisePropertyChanged("IsThrottledVisible");
            }
        }

        private ReactivePowerMode reactivePowerFunction;

        public ReactivePowerMode ReactivePowerFunction
        {
            get { return reactivePowerFunction; }
            set
            {
                reactivePowerFunction = value;
                RaisePropertyChanged("ReactivePowerFunction");
            }
        }

        /// <summary>
        /// Starts at None, matching the hidden default of IsThrottledVisible before the first read.
        /// </summary>
        private DeratingFunction currentDeratingFunction = DeratingFunction.None;

        public DeratingFunction CurrentDeratingFunction
        {
            get { return currentDeratingFunction; }
            set
            {
                currentDeratingFunction = value;
                RaisePropertyChanged("CurrentDeratingFunction");
            }
        }
        #endregion

        #region Parameter Adapters
        /// <summary>
        /// Reads the active derating function
        /// </summary>
        private IntParameterAdapter activeDeratingFunction { get; } = new IntParameterAdapter(
            SolSRFirmwareParameters.ActiveDerateFunction.Id,
            SolSRFirmwareParameters.ActiveDerateFunction.Index.ActivePower);

        /// <summary>
        /// The Reactive Power Setpoint sets the new desired reactive power. Other derates on the item are not taken into account
        /// </summary>
        public FloatParameterAdapter ReactivePowerSetpoint { get; } = new FloatParameterAdapter(
            SolSRFirmwareParameters.PowerSetpoint.Id,
            SolSRFirmwareParameters.PowerSetpoint.Index.Index1);

        /// <summary>
        /// This parameter is the actual power the inverter is delivering to the grid
        /// </summary>
        public PowerParameterAdapter Power { get; } = new PowerParameterAdapter((ushort)1106);

        /// <summary>
        /// This parameter saves the selected reactive power mode
        /// </summary>
        public SavingParameterAdapter SelectedReactivePowerModeAdapter = new ByteParameterAdapter((ushort)1164);
        #endregion

        #region Overwritten Functions
        /// <summary>
        /// These are exactly the four adapters the callback reads. They are appended to the shared
        /// list passed in by the caller, in this order.
        /// </summary>
        public override void AppendParameter(List<IParameterAdapter> inControlsList)
        {
            inControlsList.Add(Power);
            inControlsList.Add(activeDeratingFunction);
            inControlsList.Add(ReactivePowerSetpoint);
            inControlsList.Add(SelectedReactivePowerModeAdapter);
        }

        /// <summary>
        /// Gets called when all parameters have been read. Does the necessary calculation to display correct information.
        /// </summary>
        public override void ParameterUpdatedCallback()
        {
            if (null != ReactivePowerSetpoint
                && null != ReactivePowerSetpoint.Parameter)
            {
                // The value is read through SimpleParameterValue. A setpoint of exactly zero hides
                // the reactive power bar, and any other value, negative ones included, shows it.
                float reactivePowerSetpoint = Convert.ToSingle((ReactivePowerSetpoint.Parameter as SimpleParameterValue).Value);
                IsReactivePowerVisible = 0f != reactivePowerSetpoint;
            }

            // Each helper reads its adapters independently. The notifications that follow repeat
            // those from the setters and also cover the adapter properties, whose contents change
            // without any setter here being called.
            setReactivePowerMode();
            setDeratingFunctionStatus();
            setPhiTextByParameter();

            RaisePropertyChanged("PhiText");
            RaisePropertyChanged("IsReactivePowerVisible");
            RaisePropertyChanged("IsThrottledVisible");
            RaisePropertyChanged("activeDeratingFunction");
            RaisePropertyChanged("ReactivePowerSetpoint");
            RaisePropertyChanged("Power");
            RaisePropertyChanged("ReactivePowerFunction");
            RaisePropertyChanged("CurrentDeratingFunction");
        }
        #endregion

        #region ParameterCallback-Functions
        private void setReactivePowerMode()
        {
            // The stored mode number maps to ReactivePowerMode by its numeric value, so the enum's
            // numbering has to match the stored numbers.
            int reactivePowerMode = (int)SelectedReactivePowerModeAdapter.ControlValue;
            ReactivePowerFunction = ((ReactivePowerMode)reactivePowerMode);
        }

        private void setDeratingFunctionStatus()
        {
            if (null != activeDeratingFunction
                && null != activeDeratingFunction.Parameter)
            {
                // The raw value goes to uint and is cast straight to DeratingFunction, so that
                // enum's numbers have to match the ones this parameter reports.
                uint value = Convert.ToUInt32((activeDeratingFunction.Parameter as SimpleParameterValue).Value);
                CurrentDeratingFunction = (DeratingFunction)value;

                // Throttling labels appear for every derating function except None and
                // MaxCurrentInverter. None gives false, MaxCurrentInverter gives false, and any
                // other value gives true.
                IsThrottledVisible = (DeratingFunction.None != CurrentDeratingFunction && DeratingFunction.MaxCurrentInverter != CurrentDeratingFunction);
            }
        }

        private void setPhiTextByParameter()
        {
            // A missing parameter on either adapter leaves PhiText at its last value rather than
            // showing an angle built from one input.
            if (null == ReactivePowerSetpoint
                || null == ReactivePowerSetpoint.Parameter)
            {
                return;
            }

            if (null == Power
                || null == Power.Parameter)
            {
                return;
            }

            float actualPower = Convert.ToSingle((Power.Parameter as SimpleParameterValue).Value);
            // The setpoint, not a measured value, serves as the reactive component of the angle.
            float actualReactivePower = Convert.ToSingle((ReactivePowerSetpoint.Parameter as SimpleParameterValue).Value);
            setPhiText(actualPower, actualReactivePower);
        }

        private void setPhiText(float activePower, float reactivePower)
        {
            // Atan2 takes reactive power as y and active power as x, returning radians between -π
            // and π, which are then scaled to degrees. For example, active 1000 and reactive 1000
            // give about 0.7854 rad, which is 45.000. Active 0 with reactive 500 gives 90.000, and
            // both zero give 0.000.
            double phi = System.Math.Atan2(reactivePower, activePower) * 180d / 3.141592;
            // N3 gives three decimals using the current culture's group and decimal separators, so
            // the text varies by locale.
            PhiText = phi.ToString("N3");
        }

        #endregion
    }
}
