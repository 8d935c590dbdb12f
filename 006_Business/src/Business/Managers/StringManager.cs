using System.Globalization;
using ComDLL.Device.DeviceParameters;

namespace InverterConfig.Core.Managers
{
    public static class StringManager
    {
        /// <summary>
        /// Builds a fixed-point format from the absolute decimal factor level, for example level -2
        /// gives "F2".
        /// </summary>
        public static string GetDecimalFactorFormat(ParameterValue parameter)
        {
            return "F" + System.Math.Abs(parameter.Parameter.DecimalFactorLevel).ToString(CultureInfo.CurrentCulture);
        }
    }
}
