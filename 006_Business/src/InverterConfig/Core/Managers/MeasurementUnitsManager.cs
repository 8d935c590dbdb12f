/*
 * Supplies heat-flux-density units and the metric and imperial unit systems keyed by
 * SystemOfUnits. Each unit property creates its Unit on first read, keeps it in a private static
 * field and returns that same instance on every later read.
 */
using System.Collections.Generic;
using Cureos.Measures;
using Cureos.Measures.Quantities;
using InverterConfig.Core.Entities;
using InverterConfig.Core.Enums;

namespace InverterConfig.Core.Managers
{
    public static class MeasurementUnitsManager
    {
        public static Unit<HeatFluxDensity> WattPerSquareMeter
        {
            get
            {
                if (wattPerSquareMeter == null)
                {
                    wattPerSquareMeter = new Unit<HeatFluxDensity>("W/m²");
                }

                return wattPerSquareMeter;
            }
        }

        public static Unit<HeatFluxDensity> WattPerSquareFoot
        {
            get
            {
                if (wattPerSquareFoot == null)
                {
                    // The factor 10.76391 is the number of square feet in one square meter, passed
                    // to the Unit constructor with the symbol.
                    wattPerSquareFoot = new Unit<HeatFluxDensity>("W/Ft²", 10.76391);
                }

                return wattPerSquareFoot;
            }
        }

        public static IUnit<HeatFluxDensity> KiloWattHourPerSquareMeter
        {
            get
            {
                if (kiloWattHourPerSquareMeter == null)
                {
                    kiloWattHourPerSquareMeter = new Unit<HeatFluxDensity>("kWh/m²", 1000);
                }

                return kiloWattHourPerSquareMeter;
            }
        }

        public static IUnit<HeatFluxDensity> KiloWattHourPerSquareFoot
        {
            get
            {
                if (kiloWattPerSquareFoot == null)
                {
                    // 10763.91 is 1000 times the square-foot factor 10.76391, which combines the
                    // kilo scaling of kWh/m² with the foot conversion.
                    kiloWattPerSquareFoot = new Unit<HeatFluxDensity>("kWh/Ft²", 10763.91);
                }

                return kiloWattPerSquareFoot;
            }
        }

        /// <summary>
        /// Indexing with any SystemOfUnits value other than Metric or Imperial throws
        /// KeyNotFoundException.
        /// </summary>
        public static Dictionary<SystemOfUnits, MeasurementUnitSystem> UnitSystems =
            new Dictionary<SystemOfUnits, MeasurementUnitSystem>
            {
                {SystemOfUnits.Metric, new MetricUnitSystem()},
                {SystemOfUnits.Imperial, new ImperialUnitSystem()}
                
            };
      
        private static Unit<HeatFluxDensity> wattPerSquareMeter;
        private static Unit<HeatFluxDensity> kiloWattHourPerSquareMeter;
        private static Unit<HeatFluxDensity> wattPerSquareFoot;
        /// <summary>
        /// Backing field for KiloWattHourPerSquareFoot, despite its shorter name.
        /// </summary>
        private static Unit<HeatFluxDensity> kiloWattPerSquareFoot;
    }
}
