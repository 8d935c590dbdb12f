using Galaxy.Entities.Parameters;

namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    /// A <see cref="SavingParameterAdapter"/> subclass with logic specific to parameters that
    /// either represent a single frequency variable (50 Hz or 60 Hz) or a list of such 
    /// variables.
    /// </summary>
    public class FrequencyParameterAdapter : SavingParameterAdapter
    {
        #region Class constructors

        /// <summary>
        /// Construct an instance of the <see cref="FrequencyParameterAdapter"/> class
        /// based on the specified input parameter number and the assumption that
        /// the parameter represents either 50 or 60 Hz.
        /// </summary>
        /// <param name="parameterNumber"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='parameterNumber']"/></param>
        /// <param name="index"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='index']"/></param>
        public FrequencyParameterAdapter(ushort parameterNumber, ushort index)
            : base(parameterNumber, index)
        {
            // Hertz is shown as the unit here, while the other frequency adapters in this folder
            // leave the unit to the base class.
            MeasurementUnit = "Hz";
            // Two decimals let values such as 49.95 or 60.05 be shown and edited without rounding.
            FormatString = "N2";
        }

        /// <summary>
        /// Construct an instance of the <see cref="FrequencyParameterAdapter"/> class
        /// based on the specified input parameter number and the assumption that
        /// the parameter represents either 50 or 60 Hz.
        /// </summary>
        /// <param name="parameterNumber"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='parameterNumber']"/></param>
        public FrequencyParameterAdapter(ushort parameterNumber)
            : this(parameterNumber, index: 0) { }

        #endregion

        #region Virtual method implementations

        /// <summary>
        /// Overridden method to ensure that the limits used for this type of frequency
        /// parameter are proper.
        /// </summary>
        public override void SetLimits()
        {
            // Zero is the floor even though the summary names 50 or 60 Hz, so a value below either
            // nominal frequency still passes the limit check.
            MinLimit = 0.0;
            // The ceiling follows the parameter's storage type and not a fixed frequency, so
            // changing that data type on the device side moves this limit too.
            MaxLimit = GetMaxLimitBasedOnParameterDataType();
        }

        #endregion
    }
}
