/*
 * Plain data for the hysteresis chart: HysteresisSettingsViewModel fills three signed output
 * levels and four unsigned switching thresholds, and HysteresisChartWindowViewModel draws from
 * them.
 */
namespace InverterConfig.UI.ReactivePower
{
    public class HysteresisChartArguments
    {
        public int HighValue { get; set; }
        public int NeutralValue { get; set; }
        public int LowValue { get; set; }

        public uint LowValueOnTreshold { get; set; }
        public uint LowValueOffTreshold { get; set; }
        public uint HighValueOnTreshold { get; set; }
        public uint HighValueOffTreshold { get; set; }
    }
}
