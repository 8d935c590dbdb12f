using ComDLL.Device;
using ComDLL.Device.DeviceParameters;
using InverterConfig.Core.Constants;
using log4net;
using System;
using System.Reflection;

namespace InverterConfig.Core.Managers
{
    public static class ParameterValuesManager
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Public Methods

        /// <summary>
        /// Converts the value of the parameter in the inverter to the effective value represented by the control.
        /// </summary>
        /// <param name="value">The inverter parameter value</param>
        /// <returns>Returns the value that the control should show</returns>
        public static double ComputeParameterSqrtValue(ParameterValue value)
        {
            // Raw value times decimal factor, divided by GlobalConfig.Sqrt2, rounded to
            // |DecimalFactorLevel| decimals. Level -1 gives one decimal.
            return Math.Round((float)((SimpleParameterValue)value).Value * value.Parameter.DecimalFactor/ GlobalConfig.Sqrt2, Math.Abs(value.Parameter.DecimalFactorLevel));
        }

        #endregion Public Metods
    }

}
