/*
 * Labels a saved set-point parameter with the percent unit and bounds it to a fixed range.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    /// Last actual power set point, in percent.
    /// </summary>
    public class ActualSetpointParameterAdapter : SavingParameterAdapter
    {
        public ActualSetpointParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index)
        {
            MeasurementUnit = "%";
        }

        public override void SetLimits()
        {
            // The range 0 to 100 matches the percent unit set in the constructor.
            MinLimit = 0;
            MaxLimit = 100;
        }
    }
}
