/*
 * Labels a saved parameter in watts and bounds it from zero up to a ceiling that the base class
 * derives.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    /// Nominal or maximal device power, in watts.
    /// </summary>
    public class PermanentPowerLimitationParameterAdapter : SavingParameterAdapter
    {
        public PermanentPowerLimitationParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index)
        {
            MeasurementUnit = "W";
        }

        public override void SetLimits()
        {
            MinLimit = 0;
            // The ceiling comes from the base helper, not a constant, so it follows the parameter.
            MaxLimit = GetMaxLimitBasedOnParameterDataType();
        }
    }
}
