namespace InverterConfig.Helpers
{
    /// <summary>
    /// One point of a characteristic curve: the value at an argument.
    /// </summary>
    public class GraphPoint
    {
        public double Argument { get; set; }

        public double Value { get; set; }
    }
}
