/*
 * Builds ChartWindowViewModelArguments for three reactive power characteristics, with one overload
 * per source argument type, so that a single chart view model can draw each of them. Each overload
 * maps its source points to GraphPoints and takes the axis and window titles from localized
 * resources. Each one also turns on the leading and lagging labels.
 */
using System.Linq;
using InverterConfig.Helpers;
using InverterConfig.Resources;
using InverterConfig.UI.ReactivePower;
using InverterConfig.UI.ReactivePower.OperatingModes;
using InverterConfig.Core.Extensions;
using InverterConfig.Core.ParameterAdapters;

namespace InverterConfig.UI.Chart
{
    public static class ChartWindowViewModelFactory
    {
        public static ChartWindowViewModelArguments CreateChartWindowViewModelArguments(CosPhiOverPChartArguments ca)
        {
            // Cos phi over power: each entry of ExtendedYPoints gives its RatedValue as X and its
            // Phi as Y.
            var vm = new ChartWindowViewModelArguments
            {
                Points = ca.ExtendedYPoints.Select(p => new GraphPoint
                {
                    Argument = p.RatedValue,
                    Value = p.Phi
                }).ToList(),
                XAxisTitle = ReactivePowerSettingsWindow.RatedPowerField,
                YAxisTitle = ReactivePowerSettingsWindow.PhiLabel,
                ShowLeadingAndLaggingLabels = true,
                WindowTitle = ReactivePowerSettingsWindow.CharacteristicCurveWindowTitle
            };

            return vm;
        }

        public static ChartWindowViewModelArguments CreateChartWindowViewModelArguments(CosPhiOverVoltageChartArguments ca)
        {
            // Same point mapping as the power overload; only the X axis title differs, naming grid
            // voltage in percent.
            var vm = new ChartWindowViewModelArguments
            {
                Points = ca.ExtendedYPoints.Select(p => new GraphPoint
                {
                    Argument = p.RatedValue,
                    Value = p.Phi
                }).ToList(),
                XAxisTitle = ReactivePowerSettingsWindow.GridVoltagePercent,
                YAxisTitle = ReactivePowerSettingsWindow.PhiLabel,
                ShowLeadingAndLaggingLabels = true,
                WindowTitle = ReactivePowerSettingsWindow.CharacteristicCurveWindowTitle
            };

            return vm;
        }

        public static ChartWindowViewModelArguments CreateChartWindowViewModelArguments(QOverGridVoltageChartArguments ca)
        {
            // Reads YPoints, not ExtendedYPoints. Each ParameterAdapter must be a
            // ReadingParameterAdapter, or the cast throws InvalidCastException; its ControlValue
            // becomes Y and RatedVoltage becomes X.
            var vm = new ChartWindowViewModelArguments
            {
                Points = ca.YPoints.Select(p => new GraphPoint
                {
                    Argument = p.RatedVoltage,
                    Value = ((ReadingParameterAdapter)p.ParameterAdapter).ControlValue
                }).ToList(),
                XAxisTitle = ReactivePowerSettingsWindow.GridVoltagePercent,
                YAxisTitle = ReactivePowerSettingsWindow.ReactivePowerPercent,
                ShowLeadingAndLaggingLabels = true,
                WindowTitle = ReactivePowerSettingsWindow.LinearInterpolation

            };

            return vm;
        }
    }
}
