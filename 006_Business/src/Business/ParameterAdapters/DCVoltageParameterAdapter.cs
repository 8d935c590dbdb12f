/*
 * Reads a voltage parameter for display only. It takes the device's stored value as it is and
 * formats it with one decimal and a "V" unit.
 */
using ComDLL.Device.DeviceParameters;
using System;

namespace InverterConfig.Core.ParameterAdapters
{
    public class DCVoltageParameterAdapter : ReadingParameterAdapter
    {
        #region Constructors

        public DCVoltageParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

        public DCVoltageParameterAdapter(ushort parameterNumber) : this(parameterNumber, 0) { }

        #endregion Constructors

        #region Protected methods

        protected override void Read()
        {
            // The raw Value is used with no decimal factor applied. The cast requires Parameter to
            // be a SimpleParameterValue, otherwise it throws InvalidCastException.
            ControlValue = Convert.ToDouble(((SimpleParameterValue)Parameter).Value);
        }

        #endregion Protected methods

        #region Public properties

        public override string FormatString
        {
            get
            {
                return "N1";
            }
        }

        public override string MeasurementUnit
        {
            get
            {
                return "V";
            }
        }

        #endregion Public properties
    }
}
