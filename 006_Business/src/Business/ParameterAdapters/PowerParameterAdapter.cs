/*
 * Reads a power value in watts for display as a whole number, and skips the read while the adapter
 * is not visible.
 */
using Galaxy.Services.Parameters;

namespace InverterConfig.Core.ParameterAdapters
{
    public class PowerParameterAdapter : ReadingParameterAdapter
    {
        #region Constructors

        public PowerParameterAdapter(ushort parameterNumber, byte index) : base(parameterNumber, index) { }

        public PowerParameterAdapter(ushort parameterNumber) : base(parameterNumber, 0) { }

        #endregion Constructors

        #region Protected method

        protected override void Read()
        {
            // While the adapter is hidden, ControlValue keeps its last value instead of being
            // refreshed from the device.
            if (IsVisible)
            {
                // Passes true to GetFactoredValue, unlike the parameterless GetFactoredValue calls
                // elsewhere.
                ControlValue = Parameter.GetFactoredValue(true);
            }
        }

        #endregion Protected method

        #region Public properties

        public override string MeasurementUnit
        {
            get
            {
                return "W";
            }
        }

        public override string FormatString
        {
            get
            {
                return "N0";
            }
        }

        #endregion Public properties
    }
}
