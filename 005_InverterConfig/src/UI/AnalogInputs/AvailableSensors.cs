using System.Collections.Generic;
using System.Reflection;
using InverterConfig.Core.AnalogInputs;
using InverterConfig.Resources;
using log4net;

namespace InverterConfig.UI.AnalogInputs
{
    public static class AvailableSensors
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static Dictionary<SensorType, SensorDetails> GetSensorInfo()
        {
            return new Dictionary<SensorType, SensorDetails>
            {
                [SensorType.Temperature] = new ChartSensorDetails
                {
                    SensorType = SensorType.Temperature,
                    SensorName = AnalogueInputWindow.Temperature,
                    ChartSensorIndex = 0,
                    MeasurementUnit = "°C"
                },
                [SensorType.Radiation] = new ChartSensorDetails
                {
                    SensorType = SensorType.Radiation,
                    SensorName = AnalogueInputWindow.Radiation,
                    ChartSensorIndex = 1,
                    MeasurementUnit = "W/m²"
                },
                [SensorType.OVGR] = new GridSensorDetails
                {
                    SensorType = SensorType.OVGR,
                    SensorName = AnalogueInputWindow.OVGR,
                    MinVoltageParameter = 934,
                    MinDtParameter = 935,
                    MaxVoltageParameter = 936,
                    MaxDtParameter = 937
                },
                [SensorType.AFCI] = new GridSensorDetails
                {
                    SensorType = SensorType.AFCI,
                    SensorName = AnalogueInputWindow.AFCI,
                    MinVoltageParameter = 930,
                    MinDtParameter = 931,
                    MaxVoltageParameter = 932,
                    MaxDtParameter = 933
                },
                [SensorType.ExternalSensor] = new GridSensorDetails
                {
                    SensorType = SensorType.ExternalSensor,
                    SensorName = AnalogueInputWindow.ExternalMonitoring,
                    MinVoltageParameter = 938,
                    MinDtParameter = 939,
                    MaxVoltageParameter = 940,
                    MaxDtParameter = 941
                }
            };
        }

        public static class SubTypes
        {
            public static List<SensorSubType> GetSubTypes(SensorType sensorType)
            {
                switch (sensorType)
                {
                    case SensorType.Temperature:
                        return new List<SensorSubType>
                        {
                            new SensorSubType
                            {
                                Name = AnalogueInputWindow.SubType922009,
                                IsChecked = false,
                                MinValue = -21.1,
                                MaxValue = 89,
                            },
                            new SensorSubType
                            {
                                Name = AnalogueInputWindow.SubType922018,
                                IsChecked = false,
                                MinValue = -21.1,
                                MaxValue = 89,
                            },
                            new SensorSubType
                            {
                                Name = AnalogueInputWindow.SubType922019,
                                IsChecked = false,
                                MinValue = -40,
                                MaxValue = 90,
                            }
                        };
                    case SensorType.Radiation:
                        return new List<SensorSubType>
                        {
                            new SensorSubType
                            {
                                Name = AnalogueInputWindow.SubType922009,
                                IsChecked = false,
                                MinValue = 0,
                                MaxValue = 1300
                            },
                            new SensorSubType
                            {
                                Name = AnalogueInputWindow.SubType922018,
                                IsChecked = false,
                                MinValue = 0,
                                MaxValue = 1300
                            },
                            new SensorSubType
                            {
                                Name = AnalogueInputWindow.SubType922019,
                                IsChecked = false,
                                MinValue = 0,
                                MaxValue = 1500
                            }
                        };
                    default:
                        return new List<SensorSubType>();
                }
            }
        }
    }
}
