/*
 * Saves a factor between 0 and 1 that is labelled "%". Before writing, it rounds the value to the
 * decimals of its format and writes it without scaling.
 */
using ComDLL.Device;
using Galaxy.Services.Parameters;
using System;

namespace InverterConfig.Core.ParameterAdapters
{
    public class IncreaseFactorPercentParameterAdapter : SavingParameterAdapter
    {
        #region Constructors

        public IncreaseFactorPercentParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

        public IncreaseFactorPercentParameterAdapter(ushort parameterNumber) : this(parameterNumber, 0) { }

        #endregion Constructors

        #region Public methods

        public override void Save(IDevice inverter)
        {
            ParameterService service = new ParameterService();
            service.Inverter = inverter;
            // The decimal count is parsed from FormatString, so changing "N2" also changes the
            // rounding; "N2".Substring(1) is "2".
            int decimals = int.Parse(FormatString.Substring(1));
            // Example: 0.456 is written as 0.46. Unlike PercentParameterAdapter's Save, this one
            // does not divide the value by 100.
            service.WriteSimpleParameter(Parameter, Math.Round(ControlValue, decimals));
        }

        public override void SetLimits()
        {
            MinLimit = 0d;
            MaxLimit = 1d;
        }

        #endregion Public methods

        #region Public properties

        public override string FormatString
        {
            get
            {
                return "N2";
            }
        }

        public override string MeasurementUnit
        {
            get
            {
                return "%";
            }
        }

        #endregion Public properties
    }
}
