/*
 * Holds unit definitions shared by the whole process. The heat flux density units are settable
 * static properties that stay unset until something assigns them. UnitSystems maps each
 * SystemOfUnits value to a single unit-system instance, created when the type is initialized.
 */
using InverterConfig.Core.Entities;
using InverterConfig.Core.Enums;
using Cureos.Measures;
using Cureos.Measures.Quantities;
using System.Collections.Generic;

namespace InverterConfig.Core.Managers
{
    public static class MeasurementUnitsManager
    {
        public static Unit<HeatFluxDensity> WattPerSquareMeter { get; set; }
        /// <summary>
        /// SunEnergyParameterAdapter reads this property at construction time, so it must be
        /// assigned before such an adapter is created.
        /// </summary>
        public static Unit<HeatFluxDensity> KiloWattHourPerSquareMeter { get; set; }
        public static Unit<HeatFluxDensity> WattPerSquareFoot { get; set; }
        public static Unit<HeatFluxDensity> KiloWattHourPerSquareFoot { get; set; }

        public static Dictionary<SystemOfUnits, MeasurementUnitSystem> UnitSystems = new Dictionary<SystemOfUnits, MeasurementUnitSystem>
        {
            { SystemOfUnits.Metric, new MetricUnitSystem() },
            { SystemOfUnits.Imperial, new ImperialUnitSystem() }
        };
    }
}
