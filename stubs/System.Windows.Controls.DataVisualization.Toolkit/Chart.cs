// Stand-in for the chart of the WPF Toolkit (System.Windows.Controls.DataVisualization.Toolkit):
// a Canvas that draws its LineSeries children on its two LinearAxis children.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Media;

namespace System.Windows.Controls.DataVisualization.Charting
{
    public class Chart : Canvas
    {
        private const double Left = 60, Top = 25, Right = 20, Bottom = 45;

        public Chart()
        {
            Background = Brushes.White;
            ClipToBounds = true;
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            var x = Children.OfType<LinearAxis>().FirstOrDefault(a => a.Orientation == Orientation.Horizontal);
            var y = Children.OfType<LinearAxis>().FirstOrDefault(a => a.Orientation == Orientation.Vertical);
            if (x == null || y == null || !(x.Maximum > x.Minimum) || !(y.Maximum > y.Minimum))
            {
                return;
            }

            double width = ActualWidth - Left - Right, height = ActualHeight - Top - Bottom;
            Func<double, double> toX = v => Left + (v - x.Minimum) / (x.Maximum - x.Minimum) * width;
            Func<double, double> toY = v => Top + height - (v - y.Minimum) / (y.Maximum - y.Minimum) * height;

            var axisPen = new Pen(Brushes.Gray, 1);
            dc.DrawRectangle(null, axisPen, new Rect(Left, Top, width, height));
            foreach (double v in x.Ticks())
            {
                dc.DrawLine(axisPen, new Point(toX(v), Top + height), new Point(toX(v), Top + height + 4));
                var text = Text(v.ToString("0.##"));
                dc.DrawText(text, new Point(toX(v) - text.Width / 2, Top + height + 5));
            }
            foreach (double v in y.Ticks())
            {
                dc.DrawLine(axisPen, new Point(Left - 4, toY(v)), new Point(Left, toY(v)));
                var text = Text(v.ToString("0.##"));
                dc.DrawText(text, new Point(Left - text.Width - 6, toY(v) - text.Height / 2));
            }
            if (x.Title != null)
            {
                var title = Text(x.Title);
                dc.DrawText(title, new Point(Left + (width - title.Width) / 2, ActualHeight - title.Height - 4));
            }
            if (y.Title != null)
            {
                dc.DrawText(Text(y.Title), new Point(4, 4));
            }

            dc.PushClip(new RectangleGeometry(new Rect(Left, Top, width, height)));
            foreach (var series in Children.OfType<LineSeries>().Where(s => s.ItemsSource != null && s.ItemsSource.Any()))
            {
                var line = new StreamGeometry();
                using (var context = line.Open())
                {
                    var points = series.ItemsSource.Select(p => new Point(toX(p.Key), toY(p.Value))).ToList();
                    context.BeginFigure(points[0], false, false);
                    context.PolyLineTo(points.Skip(1).ToList(), true, true);
                }
                var pen = new Pen(Brushes.SteelBlue, 2);
                if (series.DashArray != null)
                {
                    pen.DashStyle = new DashStyle(series.DashArray, 0);
                }
                dc.DrawGeometry(null, pen, line);
            }
            dc.Pop();
        }

        private FormattedText Text(string text)
        {
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Segoe UI"), 11, Brushes.Black,
                VisualTreeHelper.GetDpi(this).PixelsPerDip);
        }

        /// <summary>
        /// Redraws the chart that holds the changed axis or series.
        /// </summary>
        internal static void Redraw(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((d as FrameworkElement)?.Parent as UIElement)?.InvalidateVisual();
        }
    }

    /// <summary>
    /// A line through the (argument, value) pairs of ItemsSource, in their order.
    /// </summary>
    public class LineSeries : FrameworkElement
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable<KeyValuePair<double, double>>), typeof(LineSeries), new PropertyMetadata(null, Chart.Redraw));

        public static readonly DependencyProperty DashArrayProperty = DependencyProperty.Register(
            "DashArray", typeof(DoubleCollection), typeof(LineSeries), new PropertyMetadata(null, Chart.Redraw));

        public IEnumerable<KeyValuePair<double, double>> ItemsSource
        {
            get { return (IEnumerable<KeyValuePair<double, double>>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Dash and gap lengths in multiples of the line's thickness; null draws a solid line.
        /// </summary>
        public DoubleCollection DashArray
        {
            get { return (DoubleCollection)GetValue(DashArrayProperty); }
            set { SetValue(DashArrayProperty, value); }
        }
    }

    /// <summary>
    /// The horizontal or vertical axis, labelled every Interval from Minimum (every tenth of the
    /// range while Interval is not above 0).
    /// </summary>
    public class LinearAxis : FrameworkElement
    {
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
            "Orientation", typeof(Orientation), typeof(LinearAxis), new PropertyMetadata(Orientation.Horizontal, Chart.Redraw));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(double), typeof(LinearAxis), new PropertyMetadata(0.0, Chart.Redraw));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(double), typeof(LinearAxis), new PropertyMetadata(0.0, Chart.Redraw));

        public static readonly DependencyProperty IntervalProperty = DependencyProperty.Register(
            "Interval", typeof(double), typeof(LinearAxis), new PropertyMetadata(0.0, Chart.Redraw));

        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(string), typeof(LinearAxis), new PropertyMetadata(null, Chart.Redraw));

        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public double Interval
        {
            get { return (double)GetValue(IntervalProperty); }
            set { SetValue(IntervalProperty, value); }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        internal IEnumerable<double> Ticks()
        {
            double step = Interval > 0 ? Interval : (Maximum - Minimum) / 10;
            for (double v = Minimum; v <= Maximum + step / 1000; v += step)
            {
                yield return v;
            }
        }
    }
}
