// Stand-in for the quantities of Cureos.Measures (Cureos.Measures.Quantities) the code uses.
namespace Cureos.Measures.Quantities
{
    public struct Temperature : IQuantity<Temperature>
    {
        public static readonly IUnit<Temperature> Celsius = new Unit<Temperature>("°C");
        public static readonly IUnit<Temperature> Fahrenheit = new Unit<Temperature>("°F", 5.0 / 9.0, 32.0);
    }

    /// <summary>Standard unit W/m².</summary>
    public struct HeatFluxDensity : IQuantity<HeatFluxDensity>
    {
    }

    public struct Time : IQuantity<Time>
    {
        public static readonly IUnit<Time> Second = new Unit<Time>("s");
        public static readonly IUnit<Time> Hour = new Unit<Time>("h", 3600.0);
    }
}
