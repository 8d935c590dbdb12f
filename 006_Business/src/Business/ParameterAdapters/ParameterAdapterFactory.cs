/*
 * Builds unit-converting adapters for temperature and radiation. Each builder looks up fromUnit in
 * the chosen system of units and pairs it with a fixed target unit and format.
 */
using InverterConfig.Core.Enums;
using InverterConfig.Core.Managers;
using Cureos.Measures;
using Cureos.Measures.Quantities;

namespace InverterConfig.Core.ParameterAdapters
{
    public static class ParameterAdapterFactory
    {
        public static ScaledParameterAdapter<Temperature> GetTemperatureParameterAdapter(ushort id, ushort index, SystemOfUnits systemOfUnits)
        {
            // Temperature always targets Celsius with one decimal. Unlike the two radiation
            // builders, this one leaves ReadDelegate as the constructor sets it.
            IUnit<Temperature> fromUnit = MeasurementUnitsManager.UnitSystems[systemOfUnits].TemperatureUnit;
            string format = "N1";
            return new ScaledParameterAdapter<Temperature>(id, index, fromUnit, Temperature.Celsius, format);
        }

        public static ScaledParameterAdapter<HeatFluxDensity> GetRadiationParameterAdapter(ushort id, ushort index, SystemOfUnits systemOfUnits)
        {
            IUnit<HeatFluxDensity> measurementUnit = MeasurementUnitsManager.WattPerSquareMeter;
            IUnit<HeatFluxDensity> fromUnit = MeasurementUnitsManager.UnitSystems[systemOfUnits].RadiationUnit;
            // When fromUnit compares equal to WattPerSquareMeter, the format is "N0"; any other
            // source unit gets four decimals.
            string format = fromUnit == measurementUnit ? "N0" : "N4";
            ScaledParameterAdapter<HeatFluxDensity> adapter = new ScaledParameterAdapter<HeatFluxDensity>(id, index, fromUnit, measurementUnit, format);
            // ReadDelegate can only be assigned after construction, because it uses the new
            // adapter's own DefaultReadDelegate.
            adapter.ReadDelegate = adapter.DefaultReadDelegate;
            return adapter;
        }

        public static ScaledParameterAdapter<HeatFluxDensity> GetRadiationSensorParameterAdapter(ushort id, ushort index, SystemOfUnits systemOfUnits)
        {
            IUnit<HeatFluxDensity> measurementUnit = MeasurementUnitsManager.WattPerSquareMeter;
            IUnit<HeatFluxDensity> fromUnit = MeasurementUnitsManager.UnitSystems[systemOfUnits].RadiationUnit;
            // The sensor variant differs only in using two decimals, whatever the source unit is.
            string format = "N2";
            ScaledParameterAdapter<HeatFluxDensity> adapter = new ScaledParameterAdapter<HeatFluxDensity>(id, index, fromUnit, measurementUnit, format);
            adapter.ReadDelegate = adapter.DefaultReadDelegate;
            return adapter;
        }
    }
}
