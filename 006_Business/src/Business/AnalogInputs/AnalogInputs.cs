namespace InverterConfig.Core.AnalogInputs
{
    /// <summary>
    /// Analogue input; the value is the index of parameter 1190 that holds its selected sensor.
    /// </summary>
    public enum AnalogInputType
    {
        SourceSink = 0,
        TorqueOrSpeed = 1
    }

    /// <summary>
    /// Kind of sensor; the value is its index in the available-sensors parameter.
    /// </summary>
    public enum SensorType
    {
        Temperature = 0,
        Radiation = 1,
        OVGR = 2,
        AFCI = 3,
        ExternalSensor = 4
    }

    public class SensorDetails
    {
        public SensorType SensorType { get; set; }

        public string SensorName { get; set; }
    }

    /// <summary>
    /// Sensor monitored against minimum and maximum voltage levels with their times.
    /// </summary>
    public class GridSensorDetails : SensorDetails
    {
        public ushort MinVoltageParameter { get; set; }

        public ushort MinDtParameter { get; set; }

        public ushort MaxVoltageParameter { get; set; }

        public ushort MaxDtParameter { get; set; }
    }

    /// <summary>
    /// Sensor shown as a chart.
    /// </summary>
    public class ChartSensorDetails : SensorDetails
    {
        public byte ChartSensorIndex { get; set; }

        public string MeasurementUnit { get; set; }
    }
}
