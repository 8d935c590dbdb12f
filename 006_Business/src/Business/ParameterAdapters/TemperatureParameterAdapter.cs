/*
 * Holds a temperature measure in a single unit. Derived classes set the amount, and the getter
 * reads it back in that same unit.
 */
using Cureos.Measures;
using Cureos.Measures.Quantities;

namespace InverterConfig.Core.ParameterAdapters
{
    //Business.ParameterAdapters.TemperatureParameterAdapter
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
            get
            {
                return scaledValue[unit].Amount;
            }
            protected set
            {
                // The number is stored as an amount in that unit.
                scaledValue = new Measure<Temperature>(value, unit);
            }
        }
    }
}
