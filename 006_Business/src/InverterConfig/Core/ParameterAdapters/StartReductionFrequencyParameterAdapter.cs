using Galaxy.Entities.Parameters;

namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    /// A <see cref="SavingParameterAdapter"/> subclass with logic specific to parameters that
    /// either represent a single start reduction frequency variable (0 Hz to 100 Hz) or a list of such 
    /// variables.
    /// </summary>
    public class StartReductionFrequencyParameterAdapter : SavingParameterAdapter
    {
        #region Class constructors

        /// <summary>
        /// Construct an instance of the <see cref="StartReductionFrequencyParameterAdapter"/> class
        /// based on the specified input parameter number.
        /// </summary>
        public StartReductionFrequencyParameterAdapter(ushort parameterNumber, ushort index) 
            : base(parameterNumber, index)
        {
            // Hertz is given explicitly as the unit so the value is labelled as a frequency in the
            // display.
            MeasurementUnit = "Hz";
            // Two decimals match the precision used by the other frequency adapters.
            FormatString = "N2";
        }

        /// <summary>
        /// Construct an instance of the <see cref="StartReductionFrequencyParameterAdapter"/> class
        /// based on the specified input parameter number.
        /// </summary>
        public StartReductionFrequencyParameterAdapter(ushort parameterNumber)
            : this (parameterNumber, index: 0) { }
        #endregion

        #region Virtual method implementations

        /// <summary>
        /// Overridden method to ensure that the limits used for this start reduction 
        /// frequency parameter are 0 to 100 Hz.
        /// </summary>
        public override void SetLimits()
        {
            // These limits are fixed and ignore the boundaries stored with the parameter.
            MinLimit = 0.0;
            // Setting 100 Hz as the ceiling leaves room above both 50 and 60 Hz grids.
            MaxLimit = 100.0;
        }

        #endregion
    }
}
