/*
 * Gives names to firmware parameter numbers, so callers can write FirmwareParameters.IPAddress.Id
 * with IPAddress.Index.Byte2 instead of bare numbers. Each parameter is a nested static class
 * holding a ushort Id and a nested Index class of byte constants that name the positions inside
 * that parameter. SixLevelIndex and FourtyLevelIndex supply shared position sets, which many Index
 * classes inherit instead of repeating them. Most values are const and are copied into calling
 * assemblies at compile time; the static readonly ones and VariableAngularOffset.Id are read at
 * run time. The only mutable state is VariableAngularOffset.IsFirmwarePost_29_21, which has to be
 * set before that Id is read.
 */
using System;
namespace Galaxy.Constants
{
    /// <summary>
    /// Holds no instance state. Members are reached only through static qualified names such as
    /// FirmwareParameters.DailyYield.Index.Yesterday, and the regions group them for reading only.
    /// </summary>
    public static class FirmwareParameters
    {
        #region Generic
        /// <summary>
        /// A general sub-index 0 for parameters addressed by Id alone. It equals the Default
        /// constants declared as 0 below, but not Protocol.Index.Default, which is 3.
        /// </summary>
        public const byte ParameterDefaultIndex = 0;
        #region CurrentOperatingState

        public static class CurrentOperatingState
        {
            /// <summary>
            /// Id and Index.Default here are static readonly, not const, as in DCPowerPCD,
            /// EffectiveLineVoltage and EffectiveLineCurrent. They are read at run time, so they
            /// cannot appear in switch case labels, attribute arguments or other places that need a
            /// compile-time constant.
            /// </summary>
            public static readonly ushort Id = 501;
            public static class Index
            {
                /// <summary>
                /// There is no initializer, so the field holds the default byte value 0, the same
                /// as ParameterDefaultIndex.
                /// </summary>
                public static readonly byte Default;
            }
        }

        #endregion

        #region DCPowerPCD

        public static class DCPowerPCD
        {
            /// <summary>
            /// Uses the same run-time layout as CurrentOperatingState. Its number 1107 follows
            /// ACPowerPAC at 1106, and Index.Default gets 0 from default initialization.
            /// </summary>
            public static readonly ushort Id = 1107;
            public static class Index
            {
                public static readonly byte Default;
            }
        }

        #endregion

        #region ManualResetConfig

        public static class ManualResetConfig
        {
            /// <summary>
            /// Six consecutive sub-indices run from 0 to 5, so a loop over 0..5 visits each named
            /// slot under Id 1115 exactly once.
            /// </summary>
            public static readonly ushort Id = 1115;
            public static class Index
            {
                public const byte Overvoltage = 0;
                public const byte Undervoltage = 1;
                public const byte Overfrequency = 2;
                public const byte Underfrequency = 3;
                public const byte PassiveAntiIslanding = 4;
                public const byte OVGR = 5;
            }
        }

        #endregion

        #region EffectiveLineVoltage

        public static class EffectiveLineVoltage
        {
            /// <summary>
            /// Sits next to EffectiveLineCurrent (1124). Because both are static readonly, callers
            /// read the current value from this assembly at run time; the const Ids elsewhere stay
            /// frozen in callers until those callers are rebuilt.
            /// </summary>
            public static readonly ushort Id = 1123;
            public static class Index
            {
                public static readonly byte Default;
            }
        }

        #endregion

        #region EffectiveLineCurrent

        public static class EffectiveLineCurrent
        {
            public static readonly ushort Id = 1124;
            public static class Index
            {
                public static readonly byte Default;
            }
        }
        #endregion

        #region VariableAngularOffset

        /// <summary>
        /// Picks one of two parameter numbers according to a firmware flag. Id is a property, not a
        /// constant, so it is evaluated on every read and cannot be used where a constant is
        /// required.
        /// </summary>
        public static class VariableAngularOffset
        {
            private const ushort Id_v29_21 = 1167;       // FW v29.21
            private const ushort Id_Post_v29_21 = 1149;
            
            /// <summary>
            /// This process-wide switch is read by every access to Id in this class. It starts
            /// false, so Id returns 1167 until some code sets it to true, and 1149 after that. Set
            /// it once the connected firmware is known and before Id is looked up, because a number
            /// already read into a variable is not updated.
            /// </summary>
            public static bool IsFirmwarePost_29_21 = false;

            public static ushort Id
            {
                // Worked case: with the flag at its initial false,
                // FirmwareParameters.VariableAngularOffset.Id yields 1167; after the flag is set
                // to true, the same expression yields 1149. Index.Default stays 0 in both cases.
                get { return IsFirmwarePost_29_21 ? Id_Post_v29_21 : Id_v29_21; }
            }

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion
        #endregion
        #region datalogger

        #region Base

        /// <summary>
        /// This class is non-static so that the Index classes below can derive from it and expose
        /// Level1..Level6 under their own names; a static class cannot be inherited. Levels are
        /// zero-based, LevelN = N - 1, so Level1 = 0 and Level6 = 5.
        /// </summary>
        public class SixLevelIndex
        {
            public const byte Level1 = 0;
            public const byte Level2 = 1;
            public const byte Level3 = 2;
            public const byte Level4 = 3;
            public const byte Level5 = 4;
            public const byte Level6 = 5;
        }

        /// <summary>
        /// Gives forty zero-based sub-indices with LevelN = N - 1, so Level1 = 0 and Level40 = 39.
        /// Only the two data-logger Index classes below derive from it.
        /// </summary>
        public class FourtyLevelIndex
        {
            public const byte Level1 = 0;
            public const byte Level2 = 1;
            public const byte Level3 = 2;
            public const byte Level4 = 3;
            public const byte Level5 = 4;
            public const byte Level6 = 5;
            public const byte Level7 = 6;
            public const byte Level8 = 7;
            public const byte Level9 = 8;
            public const byte Level10 = 9;
            public const byte Level11 = 10;
            public const byte Level12 = 11;
            public const byte Level13 = 12;
            public const byte Level14 = 13;
            public const byte Level15 = 14;
            public const byte Level16 = 15;
            public const byte Level17 = 16;
            public const byte Level18 = 17;
            public const byte Level19 = 18;
            public const byte Level20 = 19;
            public const byte Level21 = 20;
            public const byte Level22 = 21;
            public const byte Level23 = 22;
            public const byte Level24 = 23;
            public const byte Level25 = 24;
            public const byte Level26 = 25;
            public const byte Level27 = 26;
            public const byte Level28 = 27;
            public const byte Level29 = 28;
            public const byte Level30 = 29;
            public const byte Level31 = 30;
            public const byte Level32 = 31;
            public const byte Level33 = 32;
            public const byte Level34 = 33;
            public const byte Level35 = 34;
            public const byte Level36 = 35;
            public const byte Level37 = 36;
            public const byte Level38 = 37;
            public const byte Level39 = 38;
            public const byte Level40 = 39;
        }

        #endregion

        #region DataLoggerParameterNumbers

        public static class DataLoggerParameterNumbers
        {
            /// <summary>
            /// The logger parameters form the run 450 to 453: DataLoggerControl (450),
            /// DataLoggerInterval (451), this table (452) and DataLoggerIndeces (453).
            /// </summary>
            public const ushort Id = 452;

            /// <summary>
            /// This empty derived class only republishes the forty inherited constants under this
            /// parameter, so DataLoggerParameterNumbers.Index.Level12 resolves to 11.
            /// </summary>
            public class Index : FourtyLevelIndex
            {
            }
        }

        #endregion

        #region DataLoggerIndeces

        public static class DataLoggerIndeces
        {
            public const ushort Id = 453;

            /// <summary>
            /// Has the same forty-slot layout, so a given LevelN names the same sub-index here as
            /// in DataLoggerParameterNumbers.
            /// </summary>
            public class Index : FourtyLevelIndex
            {
            }
        }

        #endregion

        #endregion

        #region MinimumFrequencyChangeRatesROCOFMonitoring

        public static class MinimumFrequencyChangeRatesROCOFMonitoring
        {
            public const ushort Id = 174;

            /// <summary>
            /// The empty body adds no constants and only exposes the inherited Level1..Level6 under
            /// this parameter's name, as the other empty six-level Index classes below do.
            /// </summary>
            public class Index : SixLevelIndex
            {
            }
        }

        #endregion

        #region MaximumFrequencyChangeRatesROCOFMonitoring

        public static class MaximumFrequencyChangeRatesROCOFMonitoring
        {
            /// <summary>
            /// The maximum-side Ids 194 and 195 are the minimum-side Ids 174 and 175 plus 20.
            /// </summary>
            public const ushort Id = 194;

            public class Index : SixLevelIndex
            {
            }
        }

        #endregion

        #region MinimumObservationTimesROCOFMonitoring

        public static class MinimumObservationTimesROCOFMonitoring
        {
            public const ushort Id = 175;
            
            public class Index : SixLevelIndex
            {
                /// <summary>
                /// Index0 is 0, the same sub-index as the inherited Level1, so either name can be
                /// used. Four more six-level Index classes below also add Index0 = 0: the maximum
                /// observation times, AngleOffsetOscillatingCircuit, PowerReductionLowerLimit and
                /// MaximTimeDeratingMode.
                /// </summary>
                public const byte Index0 = 0;
            }
        }

        #endregion

        #region MaximumObservationTimesROCOFMonitoring

        public static class MaximumObservationTimesROCOFMonitoring
        {
            public const ushort Id = 195;

            public class Index : SixLevelIndex
            {
                public const byte Index0 = 0;
            }
        }

        #endregion

        #region AngleOffsetOscillatingCircuit

        public static class AngleOffsetOscillatingCircuit
        {
            public const ushort Id = 176;

            public class Index : SixLevelIndex
            {
                public const byte Index0 = 0;
            }
        }

        #endregion

        #region TimecountryPreference

        public static class TimecountryPreference
        {
            public const ushort Id = 180;

            /// <summary>
            /// Unlike its neighbours, this Index does not derive from SixLevelIndex, so Index0 is
            /// its only named sub-index.
            /// </summary>
            public class Index
            {
                public const byte Index0 = 0;
            }
        }

        #endregion

        #region PowerReductionLowerLimit

        public static class PowerReductionLowerLimit
        {
            /// <summary>
            /// PowerReductionLowerLimit (301) and MaximTimeDeratingMode (302) are consecutive and
            /// share the six-level layout plus Index0.
            /// </summary>
            public const ushort Id = 301;

            public class Index : SixLevelIndex
            {
                public const byte Index0 = 0;
            }
        }

        #endregion

        #region MaximTimeDeratingMode

        public static class MaximTimeDeratingMode
        {
            public const ushort Id = 302;

            public class Index : SixLevelIndex
            {
                public const byte Index0 = 0;
            }
        }

        #endregion

        #region UminVoltage

        public static class UminVoltage
        {
            /// <summary>
            /// Ids 158 to 173 are sixteen consecutive six-level parameters in four groups of four.
            /// Each group is ordered Umin or Fmin, Tmin, Umax or Fmax, Tmax: voltage 158-161,
            /// frequency 162-165, voltage mean value 166-169 and outer conductor 170-173.
            /// </summary>
            public const ushort Id = 158;

            public class Index : SixLevelIndex
            {
            }
        }

        #endregion

        #region TminVoltage

        public static class TminVoltage
        {
            public const ushort Id = 159;

            public class Index : SixLevelIndex
            {
            }
        }

        #endregion

        #region UmaxVoltage

        public static class UmaxVoltage
        {
            public const ushort Id = 160;

            public class Index : SixLevelIndex
            {
            }
        }

        #endregion

        #region TmaxVoltage

        public static class TmaxVoltage
        {
            public const ushort Id = 161;

            public class Index : SixLevelIndex
            {
            }
        }

        #endregion

        #region FminFrequency
        public static class FminFrequency
        {
            /// <summary>
            /// In the frequency group, Fmin 162 and Fmax 164 sit two apart with their T entries
            /// after each, in the same order as the voltage group.
            /// </summary>
            public const ushort Id = 162;

            public class Index : SixLevelIndex
            {
            }
        }

        #endregion

        #region TminFrequency

        public static class TminFrequency
        {
            public const ushort Id = 163;

            public class Index : SixLevelIndex
            {
            }
        }

        #endregion

        #region FmaxFrequency

        public static class FmaxFrequency
        {
            public const ushort Id = 164;

            public class Index : SixLevelIndex
            {
            }
        }

        #endregion

        #region TmaxFrequency

        public static class TmaxFrequency
        {
            public const ushort Id = 165;

            public class Index : SixLevelIndex
            {
            }
        }

        #endregion

        #region UminVoltageMeanValue

        public static class UminVoltageMeanValue
        {
            /// <summary>
            /// In the mean-value group, each Id is the matching voltage-group Id plus 8; for
            /// example, UmaxVoltageMeanValue 168 = UmaxVoltage 160 + 8.
            /// </summary>
            public const ushort Id = 166;

            public class Index : SixLevelIndex
            {
            }
        }

        #endregion

        #region TminVoltageMeanValue

        public static class TminVoltageMeanValue
        {
            public const ushort Id = 167;

            public class Index : SixLevelIndex
            {
            }
        }

        #endregion

        #region UmaxVoltageMeanValue

        public static class UmaxVoltageMeanValue
        {
            public const ushort Id = 168;

            public class Index : SixLevelIndex
            {
            }
        }

        #endregion

        #region TmaxVoltageMeanValue

        public static class TmaxVoltageMeanValue
        {
            public const ushort Id = 169;

            public class Index : SixLevelIndex
            {
            }
        }

        #endregion

        #region UminOuterConductor

        public static class UminOuterConductor
        {
            /// <summary>
            /// In the outer-conductor group, each Id is the matching voltage-group Id plus 12; for
            /// example, TmaxOuterConductor 173 = TmaxVoltage 161 + 12.
            /// </summary>
            public const ushort Id = 170;

            public class Index : SixLevelIndex
            {
            }
        }

        #endregion

        #region TminOuterConductor

        public static class TminOuterConductor
        {
            public const ushort Id = 171;

            public class Index : SixLevelIndex
            {
            }
        }

        #endregion

        #region UmaxOuterConductor

        public static class UmaxOuterConductor
        {
            public const ushort Id = 172;

            public class Index : SixLevelIndex
            {
            }
        }

        #endregion

        #region TmaxOuterConductor

        public static class TmaxOuterConductor
        {
            public const ushort Id = 173;

            public class Index : SixLevelIndex
            {
            }
        }

        #endregion
        
        #region ACPowerPAC

        public static class ACPowerPAC
        {
            /// <summary>
            /// Sits in the run of readings 1104 to 1107: solar generator voltage UDC, current IDC,
            /// this AC power, then DCPowerPCD.
            /// </summary>
            public const ushort Id = 1106;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region ActivationThresholds

        public static class ActivationThresholds
        {
            public const ushort Id = 393;

            public static class Index
            {
                public const byte Default = 0;
                /// <summary>
                /// ActivationTreshold and Default are both 0, so they name the same sub-index;
                /// DeactivationTreshold is the second slot, 1.
                /// </summary>
                public const byte ActivationTreshold = 0;
                public const byte DeactivationTreshold = 1;
            }
        }

        #endregion

        #region ActivePowerGradient

        public static class ActivePowerGradient
        {
            public const ushort Id = 179;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region ActualValueOfSolarGeneratorVoltageUDC

        public static class ActualValueOfSolarGeneratorVoltageUDC
        {
            /// <summary>
            /// Paired with ActualValueSolarGeneratoCurrentIDC at 1105; both are single-slot
            /// readings addressed with sub-index 0.
            /// </summary>
            public const ushort Id = 1104;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region ActualValueSolarGeneratoCurrentIDC

        public static class ActualValueSolarGeneratoCurrentIDC
        {
            public const ushort Id = 1105;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region AngularOffsetSelection

        public static class AngularOffsetSelection
        {
            /// <summary>
            /// Ids 1164 to 1169 are consecutive: this selection, SystemSpecificOffset (1165),
            /// FixedAngularOffset (1166), the number VariableAngularOffset returns while its flag
            /// is false (1167), AngularOffsetViaP (1168) and AngularOffsetViaU (1169).
            /// </summary>
            public const ushort Id = 1164;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region AngularOffsetViaP

        public static class AngularOffsetViaP
        {
            public const ushort Id = 1168;

            public static class Index
            {
                /// <summary>
                /// Eleven points in 10 percent steps: sub-index k stands for k × 10 percent power,
                /// so Power70Percent = 7 and Power100Percent = 10.
                /// </summary>
                public const byte Power0Percent = 0;
                public const byte Power10Percent = 1;
                public const byte Power20Percent = 2;
                public const byte Power30Percent = 3;
                public const byte Power40Percent = 4;
                public const byte Power50Percent = 5;
                public const byte Power60Percent = 6;
                public const byte Power70Percent = 7;
                public const byte Power80Percent = 8;
                public const byte Power90Percent = 9;
                public const byte Power100Percent = 10;
            }
        }

        #endregion

        #region AngularOffsetViaU
        public static class AngularOffsetViaU
        {
            public const ushort Id = 1169;

            public static class Index
            {
                /// <summary>
                /// Eleven points in 2 percent steps from 90 percent: sub-index k stands for 90 + 2k
                /// percent, so Voltage100Percent = 5 and Voltage110Percent = 10.
                /// </summary>
                public const byte Voltage90Percent = 0;
                public const byte Voltage92Percent = 1;
                public const byte Voltage94Percent = 2;
                public const byte Voltage96Percent = 3;
                public const byte Voltage98Percent = 4;
                public const byte Voltage100Percent = 5;
                public const byte Voltage102Percent = 6;
                public const byte Voltage104Percent = 7;
                public const byte Voltage106Percent = 8;
                public const byte Voltage108Percent = 9;
                public const byte Voltage110Percent = 10;
            }
        }

        #endregion

        #region BaudRateOfSerialComm

        public static class BaudRateOfSerialComm
        {
            public const ushort Id = 420;

            public static class Index
            {
                /// <summary>
                /// Sub-index 1 has no name here, so the named slots are 0, 2, 3 and 4.
                /// OperatingSection and RS485 use the same values 2 and 3 as in InterfaceAddress.
                /// </summary>
                public const byte MasterCommunicationWithPowerSection = 0;
                public const byte OperatingSection = 2;
                public const byte RS485 = 3;
                public const byte USB = 4;
            }
        }

        #endregion

        #region ByteOffset256

        public static class ByteOffset256
        {
            public const ushort Id = 220;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region ConfigDataTransmission

        public static class ConfigDataTransmission
        {
            public const ushort Id = 472;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region ConnectionTimes

        public static class ConnectionTimes
        {
            public const ushort Id = 154;

            public static class Index
            {
                /// <summary>
                /// Four slots from 0 to 3. Going by their names, slots 1 and 2 hold the connection
                /// times for disruptions shorter and longer than the length in slot 0, and slot 3
                /// holds the time after a grid fault.
                /// </summary>
                public const byte DisruptionLength = 0;
                public const byte ConnectionTimeWhenDisruptionLessThanDisruptionLength = 1;
                public const byte ConnectionTimeWhenDisruptionGreaterThanDisruptionLength = 2;
                public const byte ConnectionTimeAfterGridFault = 3;
            }
        }

        #endregion

        #region CountryOfUse

        public static class CountryOfUse
        {
            /// <summary>
            /// The country settings sit at 150, 152 and 153: this country of use, then
            /// NominalVoltageCountryOfUse and NominalFrequencyCountryOfUse.
            /// </summary>
            public const ushort Id = 150;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region CurrentPowerReduction

        public static class CurrentPowerReduction
        {
            public const ushort Id = 1162;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region DailySolarEnergy

        public static class DailySolarEnergy
        {
            public const ushort Id = 1156;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region DailyYield

        public static class DailyYield
        {
            public const ushort Id = 1150;

            public static class Index
            {
                /// <summary>
                /// Two slots, 0 for today and 1 for yesterday. TotalYield (1151) and OperatingHours
                /// (1152) follow at the next Ids, each with a single slot.
                /// </summary>
                public const byte Today = 0;
                public const byte Yesterday = 1;
            }
        }

        #endregion

        #region DataLoggerControl

        public static class DataLoggerControl
        {
            public const ushort Id = 450;

            public static class Index
            {
                /// <summary>
                /// The first of the logger run 450 to 453, a single slot addressed with sub-index
                /// 0.
                /// </summary>
                public const byte Default = 0;
            }
        }

        #endregion
        
        #region DataLoggerInterval

        public static class DataLoggerInterval
        {
            public const ushort Id = 451;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region DeactivateInternalMonitoring

        public static class DeactivateInternalMonitoring
        {
            public const ushort Id = 188;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region DeviceType

        public static class DeviceType
        {
            public const ushort Id = 20;

            public static class Index
            {
                public const byte Default = 0;
            }
        }
        #endregion

        #region DistortionFactor

        public static class DistortionFactor
        {
            public const ushort Id = 181;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region DnsAddress

        public static class DnsAddress
        {
            public const ushort Id = 416;

            public static class Index
            {
                public const byte Byte0 = 0;
                public const byte Byte1 = 1;
                public const byte Byte2 = 2;
                public const byte Byte3 = 3;
            }
        }
        #endregion

        #region ExternalSensorConfig

        public static class ExternalSensorConfig
        {
            public const ushort Id = 1194;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region ExternalSensorsActualVoltage

        public static class ExternalSensorsActualVoltage
        {
            public const ushort Id = 1195;

            public static class Index
            {
                /// <summary>
                /// Default and Radiation are both 0, and Temperature is slot 1, the same order as
                /// ExternalSensorsCutoffTimes.
                /// </summary>
                public const byte Default = 0;
                public const byte Radiation = 0;
                public const byte Temperature = 1;
            }
        }
        #endregion

        #region ExternalSensorsCutoffTimes

        public static class ExternalSensorsCutoffTimes
        {
            public const ushort Id = 190;

            public static class Index
            {
                public const byte Radiation = 0;
                public const byte Temperature = 1;
            }
        }

        #endregion

        #region ExternalSensorsVoltageTresholds

        public static class ExternalSensorsVoltageTresholds
        {
            public const ushort Id = 189;

            public static class Index
            {
                /// <summary>
                /// Here temperature comes first: slots 0 and 1 are the temperature max and min, and
                /// slots 2 and 3 the radiation max and min. ExternalSensorsActualVoltage and
                /// ExternalSensorsCutoffTimes put radiation first, so match these slots by name,
                /// not by position.
                /// </summary>
                public const byte MaxVoltageTemperature = 0;
                public const byte MinVoltageTemperature = 1;
                public const byte MaxVoltageRadiation = 2;
                public const byte MinVoltageRadiation = 3;
            }
        }
        #endregion

        #region FatalErrorCounter

        public static class FatalErrorCounter
        {
            /// <summary>
            /// Id 2002 is the largest parameter number in this class.
            /// </summary>
            public const ushort Id = 2002;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region FirmwarePackageVersion

        public static class FirmwarePackageVersion
        {
            /// <summary>
            /// Id 0 is assigned to this parameter, so a zero Id is a valid entry in this class.
            /// </summary>
            public const ushort Id = 0;

            public static class Index
            {
                public const byte Default = 0;
            }
        }
        #endregion

        #region FixedAngularOffset

        public static class FixedAngularOffset
        {
            public const ushort Id = 1166;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region IPAddress

        public static class IPAddress
        {
            public const ushort Id = 410;

            public static class Index
            {
                /// <summary>
                /// One slot per byte of the address, Byte0 = 0 to Byte3 = 3. SubnetMask (411),
                /// IPStandardGateway (414) and DnsAddress (416) use the same four slots, so one
                /// loop over 0..3 reads any of them.
                /// </summary>
                public const byte Byte0 = 0;
                public const byte Byte1 = 1;
                public const byte Byte2 = 2;
                public const byte Byte3 = 3;
            }
        }

        #endregion

        #region IPStandardGateway

        public static class IPStandardGateway
        {
            public const ushort Id = 414;

            public static class Index
            {
                public const byte Byte0 = 0;
                public const byte Byte1 = 1;
                public const byte Byte2 = 2;
                public const byte Byte3 = 3;
            }
        }

        #endregion

        #region IncreaseFactor

        public static class IncreaseFactor
        {
            public const ushort Id = 185;

            public static class Index
            {
                /// <summary>
                /// Three slots: the number in each name is one more than its sub-index, so
                /// IncreaseFactor3 = 2.
                /// </summary>
                public const byte IncreaseFactor1 = 0;
                public const byte IncreaseFactor2 = 1;
                public const byte IncreaseFactor3 = 2;
            }
        }
        #endregion

        #region InterfaceAddress

        public static class InterfaceAddress
        {
            public const ushort Id = 406;

            public static class Index
            {
                /// <summary>
                /// Only slots 2 and 3 are named in this class; there is no name for 0 or 1.
                /// </summary>
                public const byte OperatingSection = 2;
                public const byte RS485 = 3;
            }
        }

        #endregion

        #region InternalAndCoolerTemperatures

        public static class InternalAndCoolerTemperatures
        {
            public const ushort Id = 92;

            public static class Index
            {
                /// <summary>
                /// Four slots in the order right cooler, upper-left interior space, lower-right
                /// interior space, left cooler, so the two coolers are slots 0 and 3 and are not
                /// next to each other.
                /// </summary>
                public const byte CoolerToTheRight = 0;
                public const byte InteriorSpaceAtUpperLeft = 1;
                public const byte InteriorSpacAtLowerRight = 2;
                public const byte CoolerToTheLeft = 3;
            }
        }

        #endregion

        #region LastReactivePowerSetPointSource

        public static class LastReactivePowerSetPointSource
        {
            public const ushort Id = 1170;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region MeasuredIsolationResistance

        public static class MeasuredIsolationResistance
        {
            public const ushort Id = 112;

            public static class Index
            {
                /// <summary>
                /// Slot 0 is NegativeZK and slot 1 is PositiveZK, the reverse of ResistorIsolation
                /// (965). Copying values between the two by position swaps them; copy by name
                /// instead.
                /// </summary>
                public const byte NegativeZK = 0;
                public const byte PositiveZK = 1;
            }
        }

        #endregion

        #region MeasurementValueOfAmplitude

        public static class MeasurementValueOfAmplitude
        {
            public const ushort Id = 1121;

            public static class Index
            {
                /// <summary>
                /// Phases L1 to L3 map to slots 0 to 2. PhaseCurrentValue (1141) uses the same
                /// mapping, and MeasurementValueOfFrequency adds an Average slot at 3.
                /// </summary>
                public const byte PhaseL1 = 0;
                public const byte PhaseL2 = 1;
                public const byte PhaseL3 = 2;
            }
        }

        #endregion

        #region MeasurementValueOfFrequency

        public static class MeasurementValueOfFrequency
        {
            public const ushort Id = 1122;

            public static class Index
            {
                public const byte PhaseL1 = 0;
                public const byte PhaseL2 = 1;
                public const byte PhaseL3 = 2;
                public const byte Average = 3;
            }
        }

        #endregion

        #region MinimumFeedInPower

        public static class MinimumFeedInPower
        {
            public const ushort Id = 196;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region NominalFrequencyCountryOfUse

        public static class NominalFrequencyCountryOfUse
        {
            public const ushort Id = 153;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region NominalVoltageCountryOfUse

        public static class NominalVoltageCountryOfUse
        {
            /// <summary>
            /// Single-slot parameter next to NominalFrequencyCountryOfUse (153); both are read with
            /// sub-index 0.
            /// </summary>
            public const ushort Id = 152;

            public static class Index
            {
                public const byte Default = 0;
            }
        }


        #endregion

        #region Normalization

        public static class Normalization
        {
            public const ushort Id = 23;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region OSCICallIntervall

        public static class OSCICallIntervall
        {
            public const ushort Id = 515;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region OperatingHours

        public static class OperatingHours
        {
            public const ushort Id = 1152;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region ParameterOfPowerSection

        public static class ParameterOfPowerSection
        {
            public const ushort Id = 96;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region Parity

        public static class Parity
        {
            public const ushort Id = 421;

            public static class Index
            {
                /// <summary>
                /// Ids 420 to 423 are baud rate, parity, stop bits and serial bits. Parity,
                /// StopBits and SerialBits name slots 0 to 4 only as Index0..Index4, with IndexN =
                /// N.
                /// </summary>
                public const byte Index0 = 0;
                public const byte Index1 = 1;
                public const byte Index2 = 2;
                public const byte Index3 = 3;
                public const byte Index4 = 4;
            }
        }

        #endregion

        #region PhaseCurrentValue

        public static class PhaseCurrentValue
        {
            public const ushort Id = 1141;

            public static class Index
            {
                public const byte CurrentL1 = 0;
                public const byte CurrentL2 = 1;
                public const byte CurrentL3 = 2;
            }
        }

        #endregion

        #region PortalActivation

        public static class PortalActivation
        {
            /// <summary>
            /// Sits next to ConfigDataTransmission at 472, as a single slot with sub-index 0.
            /// </summary>
            public const ushort Id = 473;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region PowerCharacteristicLock

        public static class PowerCharacteristicLock
        {
            public const ushort Id = 394;

            public static class Index
            {
                /// <summary>
                /// Uses the same 0 and 1 as ActivationTreshold and DeactivationTreshold in
                /// ActivationThresholds, with Index appended to the names.
                /// </summary>
                public const byte ActivationTresholdIndex = 0;
                public const byte DeactivationTresholdIndex = 1;
            }
        }

        #endregion

        #region PowerElectronicsElements

        public static class PowerElectronicsElements
        {
            public const ushort Id = 22;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region PowerReductionActivePowerGradient

        public static class PowerReductionActivePowerGradient
        {
            public const ushort Id = 193;

            public static class Index
            {
                /// <summary>
                /// RampDown is slot 0 and RampUp slot 1; ActivePowerGradient (179) has a single
                /// Default slot instead.
                /// </summary>
                public const byte RampDown = 0;
                public const byte RampUp = 1;
            }
        }

        #endregion

        #region PowerReductionCustomer

        public static class PowerReductionCustomer
        {
            public const ushort Id = 1163;

            public static class Index
            {
                public const byte Default = 0;
            }
        }
        #endregion

        #region PowerReductionVoltageThreshold

        public static class PowerReductionVoltageThreshold
        {
            public const ushort Id = 192;

            public static class Index
            {
                /// <summary>
                /// LockIn is slot 0 and LockOut slot 1; the parameter sits at 192, just before
                /// PowerReductionActivePowerGradient at 193.
                /// </summary>
                public const byte LockIn = 0;
                public const byte LockOut = 1;
            }
        }

        #endregion

        #region PowerUpLimitsFrequency

        public static class PowerUpLimitsFrequency
        {
            public const ushort Id = 184;

            public static class Index
            {
                /// <summary>
                /// Frequency (184) and voltage (183) share one four-slot layout: the min and max
                /// limits at 0 and 1, and the after-grid-fault min and max at 2 and 3.
                /// </summary>
                public const byte MinLimit = 0;
                public const byte MaxLimit = 1;
                public const byte MinFrequencyAfterGridFault = 2;
                public const byte MaxFrequencyAfterGridFault = 3;
            }
        }

        #endregion

        #region PowerUpLimitsVoltage

        public static class PowerUpLimitsVoltage
        {
            public const ushort Id = 183;

            public static class Index
            {
                public const byte MinLimit = 0;
                public const byte MaxLimit = 1;
                public const byte MinVoltageAfterGridFault = 2;
                public const byte MaxVoltageAfterGridFault = 3;
            }
        }

        #endregion

        #region Protocol

        public static class Protocol
        {
            public const ushort Id = 407;

            public static class Index
            {
                /// <summary>
                /// Unlike the other Default constants in this class, this one is 3, not 0, so
                /// ParameterDefaultIndex cannot stand in for it.
                /// </summary>
                public const byte Default = 3;
            }
        }

        #endregion

        #region Qmax

        public static class Qmax
        {
            public const ushort Id = 390;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region RampTime

        public static class RampTime
        {
            public const ushort Id = 182;

            public static class Index
            {
                /// <summary>
                /// Slot 0 is the ramp after a grid fault and slot 1 the ramp after grid connection.
                /// </summary>
                public const byte PowerRampAfterGridFault = 0;
                public const byte PowerRampAfterGridConnection = 1;
            }
        }
        #endregion

        #region RateOfChange

        public static class RateOfChange
        {
            public const ushort Id = 399;

            public static class Index
            {
                /// <summary>
                /// Sub-indices run from 0x01 to 0x0A with no slot 0, and they are declared out of
                /// numeric order: 0x0A comes before 0x09, and 0x07 and 0x08 come last. The
                /// declaration order therefore does not give the slot order.
                /// </summary>
                public const byte StaticCosPhiIndex = 0x01;
                public const byte VariableCosPhiIndex = 0x02;
                public const byte PowerCharacteristicIndex = 0x03;
                public const byte VoltageCharacteristicIndex = 0x04;
                public const byte VariableQIndex = 0x05;
                public const byte StaticQIndex = 0x06;
                public const byte StaticQReducedActivePowerIndex = 0x0A;
                public const byte VariableQReducedActivePowerIndex = 0x09;
                public const byte ReactivePowerCharacteristicWithLockIndex = 0x07;
                public const byte PowerCharacteristicWithLockIndex = 0x08;
            }
        }

        #endregion

        #region RatedPower

        public static class RatedPower
        {
            public const ushort Id = 33;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region ReactivePowerCharacteristicPoints

        public static class ReactivePowerCharacteristicPoints
        {
            public const ushort Id = 392;

            public static class Index
            {
                public const byte Default = 0;
                /// <summary>
                /// Default and V1S are both 0; the four named points take slots 0 to 3 in the order
                /// V1S, V2S, V1I, V2I.
                /// </summary>
                public const byte V1S = 0;
                public const byte V2S = 1;
                public const byte V1I = 2;
                public const byte V2I = 3;
            }
        }

        #endregion

        #region ReactivePowerCharacteristicType

        public static class ReactivePowerCharacteristicType
        {
            public const ushort Id = 391;
            public static class Index 
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region ReactivePowerSetpoint

        public static class ReactivePowerSetpoint
        {
            public const ushort Id = 1159;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region DorbetecSetCompatible

        public static class DorbetecSetCompatible
        {
            public const ushort Id = 200;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region RelativeStaticQ

        public static class RelativeStaticQ
        {
            public const ushort Id = 1158;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region ResistorIsolation

        public static class ResistorIsolation
        {
            public const ushort Id = 965;

            public static class Index
            {
                /// <summary>
                /// PositiveZK is 0 and NegativeZK is 1 here, the opposite of
                /// MeasuredIsolationResistance (112).
                /// </summary>
                public const byte PositiveZK = 0;
                public const byte NegativeZK = 1;
            }
        }
        #endregion

        #region ReturnFrequency

        public static class ReturnFrequency
        {
            public const ushort Id = 178;

            public static class Index
            {
                /// <summary>
                /// UpperLimit is slot 0 and LowerLimit slot 1, the reverse of the min-then-max
                /// order in PowerUpLimitsFrequency.
                /// </summary>
                public const byte UpperLimit = 0;
                public const byte LowerLimit = 1;
            }
        }

        #endregion

        #region Sensor1Configuration

        public static class Sensor1Configuration
        {
            public const ushort Id = 1190;

            public static class Index
            {
                /// <summary>
                /// Three slots named Offset, Numerator and Denominator. The reading itself is the
                /// separate parameter Sensor1MeasurementValue (1191), and sensor 2 repeats this
                /// pairing at 1192 and 1193.
                /// </summary>
                public const byte Offset = 0;
                public const byte Numerator = 1;
                public const byte Denominator = 2;
            }
        }
        #endregion

        #region Sensor1MeasurementValue

        public static class Sensor1MeasurementValue
        {
            public const ushort Id = 1191;

            public static class Index
            {
                public const byte Default = 0;
            }
        }
        #endregion

        #region Sensor2Configuration

        public static class Sensor2Configuration
        {
            public const ushort Id = 1192;

            public static class Index
            {
                public const byte Offset = 0;
                public const byte Numerator = 1;
                public const byte Denominator = 2;
            }
        }
        #endregion

        #region Sensor2MeasurementValue

        public static class Sensor2MeasurementValue
        {
            public const ushort Id = 1193;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region SerialBits

        public static class SerialBits
        {
            public const ushort Id = 423;

            public static class Index
            {
                public const byte Index0 = 0;
                public const byte Index1 = 1;
                public const byte Index2 = 2;
                public const byte Index3 = 3;
                public const byte Index4 = 4;
            }
        }

        #endregion

        #region SerialNumber

        public static class SerialNumber
        {
            public const ushort Id = 43;

            public static class Index
            {
                public const byte Default = 0;
            }
        }
        #endregion

        #region SpecialMonitoringFunctions

        public static class SpecialMonitoringFunctions
        {
            public const ushort Id = 191;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region StartFrequencyReduction

        public static class StartFrequencyReduction
        {
            public const ushort Id = 177;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region StopBits

        public static class StopBits
        {
            public const ushort Id = 422;

            public static class Index
            {
                public const byte Index0 = 0;
                public const byte Index1 = 1;
                public const byte Index2 = 2;
                public const byte Index3 = 3;
                public const byte Index4 = 4;
            }
        }

        #endregion

        #region SubnetMask

        public static class SubnetMask
        {
            public const ushort Id = 411;

            public static class Index
            {
                public const byte Byte0 = 0;
                public const byte Byte1 = 1;
                public const byte Byte2 = 2;
                public const byte Byte3 = 3;
            }
        }

        #endregion

        #region SystemSpecificOffset

        public static class SystemSpecificOffset
        {
            public const ushort Id = 1165;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region TimeConstantForPhaseShift

        public static class TimeConstantForPhaseShift
        {
            public const ushort Id = 1020;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region TotalYield

        public static class TotalYield
        {
            public const ushort Id = 1151;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region UserConfigurationRelay

        public static class UserConfigurationRelay
        {
            public const ushort Id = 120;

            public static class Index 
            {
                /// <summary>
                /// Only Index0 is named, and this Index inherits no level set.
                /// </summary>
                public const byte Index0 = 0;
            }
        }
        #endregion

        #region UzkThreshold

        public static class UzkThreshold
        {
            public const ushort Id = 24;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region VoltageThreshold

        public static class VoltageThreshold
        {
            public const ushort Id = 157;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region VoltageUpperLimit

        public static class VoltageUpperLimit
        {
            public const ushort Id = 45;

            public static class Index
            {
                public const byte Default = 0;
                public const byte PhaseToNeutral = 0;
                public const byte PhaseToPhase = 0;
            }
        }

        #endregion

        #region WaitingPeriod

        public static class WaitingPeriod
        {
            public const ushort Id = 186;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region XFRTCharacteristicCurve

        public static class XFRTCharacteristicCurve
        {
            public const ushort Id = 155;

            public static class Index
            {
                /// <summary>
                /// Thirty-two slots, Index0 to Index31, with IndexN = N. YFRTCharacteristicCurve
                /// (156) has the same layout under the next Id, so slot N exists in both.
                /// </summary>
                public const byte Index0 = 0;
                public const byte Index1 = 1;
                public const byte Index2 = 2;
                public const byte Index3 = 3;
                public const byte Index4 = 4;
                public const byte Index5 = 5;
                public const byte Index6 = 6;
                public const byte Index7 = 7;
                public const byte Index8 = 8;
                public const byte Index9 = 9;
                public const byte Index10 = 10;
                public const byte Index11 = 11;
                public const byte Index12 = 12;
                public const byte Index13 = 13;
                public const byte Index14 = 14;
                public const byte Index15 = 15;
                public const byte Index16 = 16;
                public const byte Index17 = 17;
                public const byte Index18 = 18;
                public const byte Index19 = 19;
                public const byte Index20 = 20;
                public const byte Index21 = 21;
                public const byte Index22 = 22;
                public const byte Index23 = 23;
                public const byte Index24 = 24;
                public const byte Index25 = 25;
                public const byte Index26 = 26;
                public const byte Index27 = 27;
                public const byte Index28 = 28;
                public const byte Index29 = 29;
                public const byte Index30 = 30;
                public const byte Index31 = 31;
            }
        }

        #endregion

        #region YFRTCharacteristicCurve

        public static class YFRTCharacteristicCurve
        {
            public const ushort Id = 156;

            public static class Index
            {
                public const byte Index0 = 0;
                public const byte Index1 = 1;
                public const byte Index2 = 2;
                public const byte Index3 = 3;
                public const byte Index4 = 4;
                public const byte Index5 = 5;
                public const byte Index6 = 6;
                public const byte Index7 = 7;
                public const byte Index8 = 8;
                public const byte Index9 = 9;
                public const byte Index10 = 10;
                public const byte Index11 = 11;
                public const byte Index12 = 12;
                public const byte Index13 = 13;
                public const byte Index14 = 14;
                public const byte Index15 = 15;
                public const byte Index16 = 16;
                public const byte Index17 = 17;
                public const byte Index18 = 18;
                public const byte Index19 = 19;
                public const byte Index20 = 20;
                public const byte Index21 = 21;
                public const byte Index22 = 22;
                public const byte Index23 = 23;
                public const byte Index24 = 24;
                public const byte Index25 = 25;
                public const byte Index26 = 26;
                public const byte Index27 = 27;
                public const byte Index28 = 28;
                public const byte Index29 = 29;
                public const byte Index30 = 30;
                public const byte Index31 = 31;
            }
        }

        #endregion

        #region ZeroPowerMode

        public static class ZeroPowerMode
        {
            public const ushort Id = 187;

            public static class Index
            {
                /// <summary>
                /// Single-slot parameter whose Default is 0, the same as ParameterDefaultIndex.
                /// </summary>
                public const byte Default = 0;
            }
        }

        #endregion
    }
}
