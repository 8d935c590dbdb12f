using Xceed.Wpf.Toolkit;

namespace InverterConfig.Helpers
{
    /// <summary>
    /// The numeric up-down of the application's views (port, bus address).
    /// </summary>
    public class ExtraIntegerUpDown : IntegerUpDown
    {
    }

    /// <summary>
    /// The decimal up-down of the application's views (sensor limits).
    /// </summary>
    public class ExtraDoubleUpDown : DoubleUpDown
    {
    }
}
