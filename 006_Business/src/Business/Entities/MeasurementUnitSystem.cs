/*
 * Gives each system of units its own unit objects. The abstract base names the three quantities,
 * and the metric and imperial subclasses fill them with Celsius and per-square-metre units, or
 * with Fahrenheit and per-square-foot units. Code holding a MeasurementUnitSystem reads these
 * units without testing which system it has.
 */
using Cureos.Measures;
using Cureos.Measures.Quantities;
using InverterConfig.Core.Managers;

namespace InverterConfig.Core.Entities
{
    /// <summary>
    /// Units in which a system of units shows temperature, radiation and daily sun energy.
    /// </summary>
    public abstract class MeasurementUnitSystem
    {
        public abstract IUnit<Temperature> TemperatureUnit { get; }

        public abstract IUnit<HeatFluxDensity> RadiationUnit { get; }

        /// <summary>
        /// Uses the same quantity type as RadiationUnit, though it is energy per area rather than
        /// power per area.
        /// </summary>
        public abstract IUnit<HeatFluxDensity> DailySunEnergyUnit { get; }
    }

    public class MetricUnitSystem : MeasurementUnitSystem
    {
        public override IUnit<Temperature> TemperatureUnit => Temperature.Celsius;

        public override IUnit<HeatFluxDensity> RadiationUnit => MeasurementUnitsManager.WattPerSquareMeter;

        public override IUnit<HeatFluxDensity> DailySunEnergyUnit => MeasurementUnitsManager.KiloWattHourPerSquareMeter;
    }

    public class ImperialUnitSystem : MeasurementUnitSystem
    {
        public override IUnit<Temperature> TemperatureUnit => Temperature.Fahrenheit;

        public override IUnit<HeatFluxDensity> RadiationUnit => MeasurementUnitsManager.WattPerSquareFoot;

        public override IUnit<HeatFluxDensity> DailySunEnergyUnit => MeasurementUnitsManager.KiloWattHourPerSquareFoot;
    }
}
