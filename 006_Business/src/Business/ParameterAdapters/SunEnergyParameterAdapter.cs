/*
 * Scaled adapter for heat flux density. It uses KiloWattHourPerSquareMeter as the metric unit and
 * shows two decimals. With both null-display options off, a value at NullValue hides the control
 * unless visibility is overridden.
 */
using InverterConfig.Core.Managers;
using Cureos.Measures.Quantities;

namespace InverterConfig.Core.ParameterAdapters
{
    //Business.ParameterAdapters.SunEnergyParameterAdapter
    public class SunEnergyParameterAdapter : ScaledParameterAdapter<HeatFluxDensity>
    {
        #region Constructors

        public SunEnergyParameterAdapter(ushort parameterNumber, byte index, Cureos.Measures.IUnit<HeatFluxDensity> scalingUnit)
            : base(parameterNumber, index, scalingUnit, MeasurementUnitsManager.KiloWattHourPerSquareMeter, "N2")
        {
            AllowVisibleNullValue = false;
            AllowNullValue = false;
            ReadDelegate = DefaultReadDelegate;
        }

        /// <summary>
        /// Uses index 0.
        /// </summary>
        public SunEnergyParameterAdapter(ushort parameterNumber, Cureos.Measures.IUnit<HeatFluxDensity> scalingUnit)
            : this(parameterNumber, 0, scalingUnit) { }

        #endregion Constructors
    }
}
