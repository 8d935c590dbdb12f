/*
 * Names a second table of firmware parameter numbers, laid out like FirmwareParameters: a nested
 * static class per parameter with a ushort Id and, for most of them, an Index class of byte
 * sub-index constants. Every value is const, so callers get it copied in at compile time and must
 * be rebuilt after a change. The class has no state and no call order to respect; it only supplies
 * numbers.
 */
using System;

namespace Galaxy.Constants
{
    public static class SolSRFirmwareParametersV4
    {
        #region ActivePower

        public static class ActivePower
        {
            public const ushort Id = 1118;
            public static class Index
            {
                /// <summary>
                /// Default is 3 rather than 0, as it is in ReactivePower, so
                /// FirmwareParameters.ParameterDefaultIndex does not match it.
                /// </summary>
                public const byte Default = 3;
            }
        }

        #endregion

        #region ActualFault

        public static class ActualFault
        {
            public const ushort Id = 500;
            public static class Index
            {
                public const byte Default = 0;
            }
        }
        #endregion

        #region AntiIslandingManualRestart

        public static class AntiIslandingManualRestart
        {
            /// <summary>
            /// Ids 953 to 957 hold the manual restart settings: ROCOF 953, outer line voltages 954,
            /// anti-islanding 955, frequency 956 and phase voltage 957, each with a single Default
            /// slot.
            /// </summary>
            public const ushort Id = 955;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion
       
        #region ArnActivePowerRecoveringGradient

        public static class ArnActivePowerRecoveringGradient
        {
            public const ushort Id = 1234;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region ArnSlopefactorFreqDerating

        public static class ArnSlopefactorFreqDerating
        {
            /// <summary>
            /// The Arn parameters sit at 1231, 1232 and 1234, each with a single Default slot 0.
            /// </summary>
            public const ushort Id = 1231;
            public static class Index
            {
                public const byte Default = 0;
            }
        }
        #endregion

        #region ArnStartfreqDerating

        public static class ArnStartfreqDerating
        {
            public const ushort Id = 1232; 
            
            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion
        
        #region CommunicationTimeout

        public static class CommunicationTimeout
        {
            public const ushort Id = 1217;
            public static class Index
            {
                public const byte Default = 0;
            }
        }

       #endregion
        
        #region FallbackPowerLevel

        public static class FallbackPowerLevel
        {
            /// <summary>
            /// Sits next to CommunicationTimeout at 1217.
            /// </summary>
            public const ushort Id = 1216;
            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region FrequencyManualRestart

        public static class FrequencyManualRestart
        {
            public const ushort Id = 956;
            
            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region FunctionPower

        public static class FunctionPower
        {
            public const ushort Id = 1226;
            public static class Index
            {
                /// <summary>
                /// Start is slot 0 and End is slot 1.
                /// </summary>
                public const byte Start = 0;
                public const byte End = 1;
            }
        }
        #endregion

        #region GridCode

        public static class GridCode
        {
            /// <summary>
            /// Only an Id is declared, with no Index class, so there are no named sub-indices for
            /// this parameter; SecondaryHost and SecondaryUri are the same.
            /// </summary>
            public const ushort Id = 1199;
        }

        #endregion

        #region LastPowerControlSetPoint

        public static class LastPowerControlSetPoint
        {
            /// <summary>
            /// 1168 is also FirmwareParameters.AngularOffsetViaP.Id, so the number alone does not
            /// tell which of the two tables it came from.
            /// </summary>
            public const ushort Id = 1168;
            public static class Index
            {
                public const byte Default = 0;
            }
        }
        #endregion

        #region NormalRampRate

        public static class NormalRampRate
        {
            /// <summary>
            /// NormalRampRate (1136) names the increasing and decreasing rates in slots 0 and 1,
            /// and NormalRampRateLimits (1138) names the lower and upper limits in the same two
            /// slots.
            /// </summary>
            public const ushort Id = 1136;
             public static class Index
            {
                public const byte Increasing = 0;
                public const byte Decreasing = 1;
            }
        }
        #endregion

        #region NormalRampRateLimits

        public static class NormalRampRateLimits
        {
             public const ushort Id = 1138;            
             public static class Index
            {
                 public const byte LowerLimit = 0;
                 public const byte UpperLimit = 1;
            }
          }
        #endregion

        #region OuterLineVoltagesManualRestart

        public static class OuterLineVoltagesManualRestart
        {
            public const ushort Id = 954;
            
            public static class Index
            {
                public const byte Default = 0;
            }
        }
        #endregion

        #region PermanentPowerLimitation

        public static class PermanentPowerLimitation
        {
            public const ushort Id = 1455;

            public static class Index
            {
                /// <summary>
                /// Slot 0 is the nominal device power and slot 1 the maximal device power.
                /// </summary>
                public const byte NominalDevicePower = 0;
                public const byte MaximalDevicePower = 1;
            }
        }

        #endregion

        #region PhaseVoltageManualRestart

        public static class PhaseVoltageManualRestart
        {
            public const ushort Id = 957;

            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region PvGeneratorPower

        public static class PvGeneratorPower
        {
            public const ushort Id = 1155;
             public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region ROCOFManualRestart

        public static class ROCOFManualRestart
        {
            public const ushort Id = 953;
            public static class Index
            {
                public const byte Default = 0;
            }
        }
        #endregion

        #region ReactivePower

        public static class ReactivePower
        {
            public const ushort Id = 1117;
            public static class Index
            {
                public const byte Default = 3;
            }
        }

        #endregion

        #region SecondaryHost

        public static class SecondaryHost
        {
            /// <summary>
            /// Ids 480 to 485 run host, URI, IP address, portal port, portal switch and time sync
            /// switch. Only the IP address has more than one named slot, Part1 to Part4 mapping to
            /// 0 to 3.
            /// </summary>
            public const ushort Id = 480;
        }
        #endregion

        #region SecondaryIpAddress

        public static class SecondaryIpAddress
        {
            public const ushort Id = 482;
            public static class Index
            {
                public const byte Part1 = 0;
                public const byte Part2 = 1;
                public const byte Part3 = 2;
                public const byte Part4 = 3;
            }
        }

        #endregion

        #region SecondaryPortalPort

        public static class SecondaryPortalPort
        {
            public const ushort Id = 483;
            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region SecondaryPortalSwitch

        public static class SecondaryPortalSwitch
        {
            public const ushort Id = 484;
            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region SecondaryUri

        public static class SecondaryUri
        {
            public const ushort Id = 481;
        }

        #endregion

        #region Status

        public static class Status
        {
            public const ushort Id = 1500;
            public static class Index
            {
                /// <summary>
                /// Four slots: the remaining time to reconnect at 0, then DC, AC and Temperature at
                /// 1 to 3.
                /// </summary>
                public const byte RemainingTimeToReconnect = 0;
                public const byte DC = 1;
                public const byte AC = 2;
                public const byte Temperature = 3;
            }
        }
        #endregion

        #region TimeSyncSwitch

        public static class TimeSyncSwitch
        {
            public const ushort Id = 485;
            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion
    }
}
