/*
 * Reads a DC voltage parameter from the device and exposes it as a double, shown in volts with one
 * decimal.
 */
using System;
using ComDLL.Device.DeviceParameters;

namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    ///     Parameter adapter for DC voltage parameters.
    /// </summary>
    public class DCVoltageParameterAdapter : ReadingParameterAdapter
    {
        /// <inheritdoc />
        public DCVoltageParameterAdapter(ushort parameterNumber, ushort index)
            : base(parameterNumber, index)
        {
            MeasurementUnit = "V";
            FormatString = "N1";
        }

        /// <inheritdoc />
        public DCVoltageParameterAdapter(ushort parameterNumber)
            : this(parameterNumber, 0)
        {
        }

        /// <inheritdoc />
        protected override void Read()
        {
            ControlValue = Convert.ToDouble(
                (object) ((SimpleParameterValue) Parameter).Value
            );
        }
    }
}
