using System;
using System.Reflection;
using InverterConfig.Core.Constants;
using InverterConfig.Core.Exceptions;
using log4net;

namespace InverterConfig.Core.Managers
{
    /// <summary>
    /// Manages, stores and retrieves Voltage specific information. 
    /// </summary>
    public static class VoltageManager
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Only valid after the setter has run; the getter throws until then.
        /// </summary>
        private static double maxPhaseToNeutralVoltagePeak;

        private static bool maxPeakVoltagesInitialized = false;

        public static double MaxPhaseToNeutralVoltagePeak
        {
            get
            {
                if (!maxPeakVoltagesInitialized)
                {
                    throw new BusinessException("Max. peak voltages not initialized!");
                }
                else
                {
                    return maxPhaseToNeutralVoltagePeak;
                }
            }
            set
            {
                maxPhaseToNeutralVoltagePeak = value;
                maxPeakVoltagesInitialized = true;
            }
        }

        /// <summary>
        /// All conversions round half to even with the absolute number of decimals; for example
        /// 325.27 peak over root two with 1 decimal gives 230.0.
        /// </summary>
        public static double ConvertPeakToEffective(double value, int decimalPlaces)
        {
            var resultValue = Math.Round(value / GlobalConfig.Sqrt2, Math.Abs(decimalPlaces), MidpointRounding.ToEven);
            return resultValue;
        }

        /// <summary>
        /// Divides by root two for effective and multiplies by root three for line value; 325.27
        /// peak gives about 398.4.
        /// </summary>
        public static double ConvertPhaseToNeutralPeakToPhaseToPhaseEffective(double phaseNeutralPeakValue, int decimals)
        {
            var effectiveValue = Math.Round(phaseNeutralPeakValue / GlobalConfig.Sqrt2 * GlobalConfig.Sqrt3, Math.Abs(decimals), MidpointRounding.ToEven);
            return effectiveValue;
        }

        public static double ConvertPhaseToNeutralPeakToPhaseToPhasePeak(double value, ushort decimalPlaces)
        {
            var resultValue = Math.Round(value * GlobalConfig.Sqrt3, Math.Abs(decimalPlaces), MidpointRounding.ToEven);
            return resultValue;
        }

        public static double ConvertPhaseToNeutralToPhaseToPhase(double phaseToNeutralEffectiveValue, int decimalPlaces)
        {
            var result = Math.Round(phaseToNeutralEffectiveValue * GlobalConfig.Sqrt3, Math.Abs(decimalPlaces), MidpointRounding.ToEven);
            return result;
        }

        /// <summary>
        /// Inverse of the phase-neutral peak to phase-phase effective conversion; 400 gives about
        /// 326.6.
        /// </summary>
        public static double ConvertPhaseToPhaseEffectiveToPhaseToNeutralPeak(double phaseToPhaseEffectiveValue, int decimalFactorLevel)
        {
            var result = Math.Round(phaseToPhaseEffectiveValue * GlobalConfig.Sqrt2 / GlobalConfig.Sqrt3, Math.Abs(decimalFactorLevel), MidpointRounding.ToEven);
            return result;
        }

        public static double ConvertPhaseToPhaseEffectiveToPhaseToPhasePeak(double phaseToPhaseEffectiveValue, int decimalFactorLevel)
        {
            var result = Math.Round(phaseToPhaseEffectiveValue * GlobalConfig.Sqrt2, Math.Abs(decimalFactorLevel), MidpointRounding.ToEven);
            return result;
        }

        public static double ConvertPhaseToPhasePeakToPhaseToPhaseEffective(double phaseToPhasePeakValue, int decimalFactorLevel)
        {
            var result = Math.Round(phaseToPhasePeakValue / GlobalConfig.Sqrt2, Math.Abs(decimalFactorLevel), MidpointRounding.ToEven);
            return result;
        }
    }
}
