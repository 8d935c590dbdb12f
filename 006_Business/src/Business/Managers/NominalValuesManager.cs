/*
 * Reads nominal grid values from an inverter and checks a nominal voltage against a limit. Every
 * read creates a new ParameterService bound to the given device. The nominal voltage (parameter
 * 1454) is converted by VoltageManager from phase-to-neutral to phase-to-phase. Parameter 152 is
 * returned as read. The frequency (parameter 602) is taken from the raw value and scaled here.
 * NominalValuesOk compares a phase-to-phase effective voltage with the maximum derived from
 * VoltageManager.MaxPhaseToNeutralVoltagePeak.
 */
using ComDLL.Device;
using Galaxy.Services.Parameters;
using log4net;
using System;
using System.Reflection;
using ComDLL.Device.DeviceParameters;

namespace InverterConfig.Core.Managers
{
    public static class NominalValuesManager
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Public Methods       

        /// <summary>
        /// The voltage is checked first, and the method returns false as soon as one check fails.
        /// </summary>
        public static bool NominalValuesOk(double nominalVoltage, double nominalFrequency)
        {
            if (!NominalVoltageOk(nominalVoltage))
                return false;

            if (!NominalFrequencyOk(nominalFrequency))
                return false;

            return true;
        }

        public static double GetNominalVoltage(IDevice inverter)
        {
            var service = new ParameterService { Inverter = inverter, CheckConnectHandlerWhenReading = true };

            // ReadInverterParameter returns the parameter's value, which is then passed through
            // the phase-to-neutral to phase-to-phase conversion.
            return VoltageManager.ConvertPhaseToNeutralToPhaseToPhase(service.ReadInverterParameter(1454), 2);
        }

        /// <summary>
        /// Parameter 1454 is the same for every firmware package version.
        /// </summary>
        public static double GetNominalVoltage(IDevice inverter, string firmwarePackageVersion)
        {
            return GetNominalVoltage(inverter);
        }

        /// <summary>
        /// Nominal voltage of the country of use (parameter 152), the same for every firmware
        /// package version.
        /// </summary>
        public static double GetConventionalNominalVoltage(IDevice inverter, string firmwarePackageVersion)
        {
            var service = new ParameterService { Inverter = inverter, CheckConnectHandlerWhenReading = true };

            return service.ReadInverterParameter(152);
        }

        public static double GetNominalFrequency(IDevice inverter)
        {
            // We need the factored value of the parameter value so we have to access the device value directly
            var service = new ParameterService { Inverter = inverter };

            ParameterValue paramValue = service.GetParameterValue(602);

            // Both casts require a SimpleParameterValue. For example, a raw value of 5000 with
            // DecimalFactor 0.01 and DecimalFactorLevel -2 gives 50, rounded to 2 digits. Math.Abs
            // lets a negative level serve as the digit count.
            return Math.Round((float)((SimpleParameterValue)paramValue).Value * paramValue.Parameter.DecimalFactor, Math.Abs(paramValue.Parameter.DecimalFactorLevel));
        }

        public static double GetMaxAllowedVoltagePhaseToPhaseEffective()
        {
            return VoltageManager.ConvertPhaseToNeutralPeakToPhaseToPhaseEffective(VoltageManager.MaxPhaseToNeutralVoltagePeak, 1);
        }

        #endregion Public Methods             

        #region Private Methods

        private static bool NominalVoltageOk(double nominalVoltage)
        {
            // A voltage exactly equal to the maximum still passes.
            return GetMaxAllowedVoltagePhaseToPhaseEffective() >= nominalVoltage;
        }

        private static bool NominalFrequencyOk(double nominalFrequency)
        {
            return true;
        }

        #endregion Private Methods
    }
}
