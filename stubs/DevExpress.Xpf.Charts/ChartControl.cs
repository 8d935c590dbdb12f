// Stand-in for the DevExpress WPF charts (DevExpress.Xpf.Charts): a Canvas that draws its
// LineSeries children on one pair of linear axes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/charts", "DevExpress.Xpf.Charts")]

namespace DevExpress.Xpf.Charts
{
    /// <summary>
    /// The axes span the points of all series. Each distinct argument of a drawn line is labelled
    /// below the plot, each distinct value to its left.
    /// </summary>
    public class ChartControl : Canvas
    {
        private const double Left = 50, Top = 10, Right = 15, Bottom = 25, HitRadius = 6;

        public ChartControl()
        {
            Background = Brushes.White;
            ClipToBounds = true;
        }

        public event EventHandler<QueryChartCursorEventArgs> QueryChartCursor;

        private IEnumerable<LineSeries> Series => Children.OfType<LineSeries>().Where(s => s.Points != null && s.Points.Any());

        public ChartHitInfo CalcHitInfo(Point point)
        {
            var map = Mapping();
            return new ChartHitInfo
            {
                SeriesPoint = Series.SelectMany(s => s.Points).FirstOrDefault(p => (map(p) - point).Length <= HitRadius)
            };
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The stub raises this on every mouse move with empty arguments, unlike DevExpress,
            // whose arguments give the cursor position and let the handler set the cursor.
            QueryChartCursor?.Invoke(this, new QueryChartCursorEventArgs());
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            var map = Mapping();
            if (map == null)
            {
                return;
            }

            var axisPen = new Pen(Brushes.Gray, 1);
            dc.DrawLine(axisPen, new Point(Left, Top), new Point(Left, ActualHeight - Bottom));
            dc.DrawLine(axisPen, new Point(Left, ActualHeight - Bottom), new Point(ActualWidth - Right, ActualHeight - Bottom));
            foreach (var series in Series)
            {
                var points = series.Points.Select(map).ToList();
                if (series.Marker != null)
                {
                    foreach (var point in points)
                    {
                        var marker = Text(series.Marker, Brushes.SteelBlue);
                        dc.DrawText(marker, new Point(point.X - marker.Width / 2, point.Y - marker.Height / 2));
                    }
                    continue;
                }

                var line = new StreamGeometry();
                using (var context = line.Open())
                {
                    context.BeginFigure(points[0], false, false);
                    context.PolyLineTo(points.Skip(1).ToList(), true, true);
                }
                dc.DrawGeometry(null, new Pen(Brushes.SteelBlue, 2), line);
                foreach (var label in series.Points.GroupBy(p => p.Argument).Select(g => g.First()))
                {
                    var text = Text(label.Argument, Brushes.Black);
                    dc.DrawText(text, new Point(map(label).X - text.Width / 2, ActualHeight - Bottom + 2));
                }
                foreach (var label in series.Points.GroupBy(p => p.Value).Select(g => g.First()))
                {
                    var text = Text(label.Value.ToString("0.##"), Brushes.Black);
                    dc.DrawText(text, new Point(Left - text.Width - 3, map(label).Y - text.Height / 2));
                }
            }
        }

        /// <summary>
        /// Maps a point to its place on the canvas; null while there is nothing to draw.
        /// </summary>
        private Func<SeriesPoint, Point> Mapping()
        {
            var points = Series.SelectMany(s => s.Points).ToList();
            if (points.Count == 0)
            {
                return null;
            }

            double minX = points.Min(p => p.X), maxX = points.Max(p => p.X);
            double minY = points.Min(p => p.Value), maxY = points.Max(p => p.Value);
            double width = (ActualWidth - Left - Right) / (maxX > minX ? maxX - minX : 1);
            double height = (ActualHeight - Top - Bottom) / (maxY > minY ? maxY - minY : 1);
            return p => new Point(Left + (p.X - minX) * width, ActualHeight - Bottom - (p.Value - minY) * height);
        }

        private FormattedText Text(string text, Brush brush)
        {
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Segoe UI"), 11, brush,
                VisualTreeHelper.GetDpi(this).PixelsPerDip);
        }
    }

    /// <summary>
    /// One series of the chart: a line through Points, or with Marker set the marker text at each
    /// point instead. Redraws the chart when Points or its items change.
    /// </summary>
    public class LineSeries : FrameworkElement
    {
        public static readonly DependencyProperty PointsProperty = DependencyProperty.Register(
            "Points", typeof(IEnumerable<SeriesPoint>), typeof(LineSeries), new PropertyMetadata(null, OnPointsChanged));

        public static readonly DependencyProperty MarkerProperty = DependencyProperty.Register(
            "Marker", typeof(string), typeof(LineSeries), new PropertyMetadata(null, (d, e) => ((LineSeries)d).Redraw()));

        public IEnumerable<SeriesPoint> Points
        {
            get { return (IEnumerable<SeriesPoint>)GetValue(PointsProperty); }
            set { SetValue(PointsProperty, value); }
        }

        public string Marker
        {
            get { return (string)GetValue(MarkerProperty); }
            set { SetValue(MarkerProperty, value); }
        }

        private static void OnPointsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var series = (LineSeries)d;
            if (e.OldValue is System.Collections.Specialized.INotifyCollectionChanged oldPoints)
            {
                oldPoints.CollectionChanged -= series.OnPointsCollectionChanged;
            }
            if (e.NewValue is System.Collections.Specialized.INotifyCollectionChanged newPoints)
            {
                newPoints.CollectionChanged += series.OnPointsCollectionChanged;
            }
            series.Redraw();
        }

        private void OnPointsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            Redraw();
        }

        private void Redraw()
        {
            (VisualParent as UIElement)?.InvalidateVisual();
        }
    }

    /// <summary>
    /// A point of a series. The argument is kept as text, as the chart labels it; it is placed by
    /// its number (invariant culture).
    /// </summary>
    public class SeriesPoint
    {
        public SeriesPoint()
        {
        }

        public SeriesPoint(double argument, double value)
        {
            Argument = argument.ToString(CultureInfo.InvariantCulture);
            Value = value;
        }

        public string Argument { get; set; }

        public double Value { get; set; }

        internal double X => double.Parse(Argument, CultureInfo.InvariantCulture);
    }

    public class ChartHitInfo
    {
        public SeriesPoint SeriesPoint { get; set; }
    }

    public class QueryChartCursorEventArgs : EventArgs
    {
    }
}
