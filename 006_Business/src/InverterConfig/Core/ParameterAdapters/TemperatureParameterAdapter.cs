/*
 * Stores a temperature Measure and exposes it as a plain number in one fixed unit.
 */
using Cureos.Measures;
using Cureos.Measures.Quantities;
using InverterConfig.Core.Interfaces.Services;

namespace InverterConfig.Core.ParameterAdapters
{
    public class TemperatureParameterAdapter
    {
        private Measure<Temperature> scaledValue;
        private readonly IUnit<Temperature> unit;

        public TemperatureParameterAdapter()
        {
            unit = Temperature.Celsius;
            unit = Temperature.Fahrenheit;
        }

        public double ScaledValue
        {
            // Every read converts to unit. Because the setter stores in that same unit, a value
            // that is set reads back as set.
            get { return scaledValue[unit].Amount; }
            protected set { scaledValue = new Measure<Temperature>(value, unit); }
        }
    }
}
