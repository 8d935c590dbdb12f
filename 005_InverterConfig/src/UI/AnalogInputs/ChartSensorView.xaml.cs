/*
 * Code-behind for a DevExpress chart view bound to a SensorChartViewModel: hovering over a series
 * point hands that point to the view model and shows a hand cursor, and changing a numeric input
 * makes the view model redraw the chart.
 */
using System.Runtime.InteropServices.ComTypes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Charts;
using InverterConfig.Core.AnalogInputs;
using Point = System.Windows.Point;

namespace InverterConfig.UI.AnalogInputs
{
    /// <summary>
    ///     Interaktionslogik für ChartSensorView.xaml
    /// </summary>
    public partial class ChartSensorView : UserControl
    {
        public ChartSensorView()
        {
            InitializeComponent();
        }

        private void ChartControl_QueryChartCursor(object sender, QueryChartCursorEventArgs e)
        {
            ChartControl chartControl = sender as ChartControl;
            // Hit-tests the mouse position taken relative to the chart.
            ChartHitInfo hitInfo = chartControl.CalcHitInfo(
        Mouse.GetPosition(chartControl));
            if (hitInfo != null && hitInfo.SeriesPoint != null)
            {
                SeriesPoint serisePoint = hitInfo.SeriesPoint;
                (DataContext as SensorChartViewModel).HoveredPoint = serisePoint;
                Mouse.OverrideCursor = Cursors.Hand;
            }
            else
            {
                // Restores the normal cursor; HoveredPoint keeps the last point hovered.
                Mouse.OverrideCursor = null;
            }
        }

        private void ExtraDoubleUpDown_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var viewModel = DataContext as SensorChartViewModel;
            // Redraw is skipped when DataContext is not a SensorChartViewModel.
            if (viewModel != null) viewModel.DrawChart();
        }

    }
}
