/*
 * Adapts a sun-energy parameter by passing the caller's scaling unit, kWh/m² and two-decimal
 * formatting to the scaled base adapter.
 */
using Cureos.Measures;
using Cureos.Measures.Quantities;
using InverterConfig.Core.Helpers;
using InverterConfig.Core.Managers;

namespace InverterConfig.Core.ParameterAdapters
{
    public class SunEnergyParameterAdapter : ScaledParameterAdapter<HeatFluxDensity>
    {
        public SunEnergyParameterAdapter(ushort parameterNumber, byte index, IUnit<HeatFluxDensity> scalingUnit) : 
            base(parameterNumber, index, scalingUnit, MeasurementUnitsManager.KiloWattHourPerSquareMeter, "N2")
        {
            // Both null-value flags are turned off, and reads go through DefaultReadDelegate.
            AllowVisibleNullValue = false;
            AllowNullValue = false;
            ReadDelegate = DefaultReadDelegate;
        }

        /// <summary>
        /// Shortcut for index 0.
        /// </summary>
        public SunEnergyParameterAdapter(ushort parameterNumber, IUnit<HeatFluxDensity> scalingUnit)
            : this(parameterNumber, 0, scalingUnit)
        {
        }
    }
}
