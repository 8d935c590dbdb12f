/*
 * Turns a ChartWindowViewModelArguments, passed as the first SetUp argument, into chart data and
 * axis settings for a view bound to these properties. ReadParameters copies the points into
 * ChartSeries, takes the X range from the first and last point and builds a Y range symmetric
 * about zero. It then copies the titles and flags across. The axis and title properties are set
 * only there, so they keep their defaults until a point list arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InverterConfig.Core.Extensions;
using InverterConfig.Helpers;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Markup;
using System.Windows.Media;

namespace InverterConfig.UI.Chart
{
    public class ChartWindowViewModel : InverterConfigViewModelBase
    {
        private KeyValuePair<double, double>[] chartSeries;

        public override void SetUp(object[] args)
        {
            // args[0] must be a ChartWindowViewModelArguments; any other type becomes null through
            // as, and ReadParameters then fails on ca.Points.
            ReadParameters(args[0] as ChartWindowViewModelArguments);
        }

        public XmlLanguage Language
        {
            // Wraps the current thread culture as an XmlLanguage, so a view bound to it can format
            // axis numbers by that culture.
            get { return XmlLanguage.GetLanguage(Thread.CurrentThread.CurrentCulture.IetfLanguageTag); }
        }

        public double XAxisInterval { get; private set; }
        public double XAxisMaximum { get; private set; }
        public double XAxisMinimum { get; private set; }
        public double YAxisInterval { get; private set; }
        public double YAxisMaximum { get; protected set; }
        public double YAxisMinimum { get; protected set; }

        public string XAxisTitle { get; protected set; }
        public string YAxisTitle { get; protected set; }

        public bool ShowLeadingAndLaggingLabels { get; set; }

        public DoubleCollection DashArray
        {
            // A new collection is built on every read: 4 units drawn, then a 2 unit gap, both
            // scaled by stroke thickness.
            get { return new DoubleCollection { 4, 2 }; }
        }

        public KeyValuePair<double, double>[] ChartSeries
        {
            get { return chartSeries; }
            set
            {
                chartSeries = value;
                // ReSharper disable once ExplicitCallerInfoArgument
                RaisePropertyChanged("ChartSeries");
            }
        }

        public string WindowTitle { get; set; }

        public void ReadParameters(ChartWindowViewModelArguments ca)
        {
            List<GraphPoint> points = ca.Points;
            // These locals shadow the title properties, so the this. qualifier further down is
            // what actually writes the properties.
            string XAxisTitle = ca.XAxisTitle;
            string YAxisTitle = ca.YAxisTitle;
            // A null point list changes nothing at all, including the titles, the flag and the
            // window title.
            if (points == null)
            {
                return;
            }

            var seriesList = new List<KeyValuePair<double, double>>();

            foreach (GraphPoint point in points)
            {
                seriesList.Add(new KeyValuePair<double, double>(point.Argument, point.Value));
            }

            ChartSeries = seriesList.ToArray();

            // The points are taken as ordered by Argument, since the first and last give the X
            // range; an empty list makes First, Max and Min throw.
            double day1 = points.First().Argument;
            double day2 = points.Last().Argument;

            XAxisMinimum = day1;
            
            // Example: day1 0 and day2 100 give a factor of 0.05, an X maximum of 105 and an
            // interval of 10, so ten grid steps cover the data.
            double axisWidenFactor = 0.0005*(day2 - day1);
            XAxisMaximum = (1+ axisWidenFactor) * day2;
            XAxisInterval = (day2 - day1)/10;

            double max = points.Max(p => p.Value);
            double min = points.Min(p => p.Value);
            // Example: values from -0.95 to 0.9 give 0.95, so the Y axis runs from -5.95 to 5.95,
            // symmetric about zero with a margin of 5.
            double maximumYValue = Math.Max(Math.Abs(max), Math.Abs(min));
            YAxisMinimum = -maximumYValue - 5;
            YAxisMaximum = maximumYValue + 5;
            this.XAxisTitle = XAxisTitle;
            this.YAxisTitle = YAxisTitle;
            ShowLeadingAndLaggingLabels = ca.ShowLeadingAndLaggingLabels;
            WindowTitle = ca.WindowTitle;
        }
    }

    public class ChartWindowViewModelArguments
    {
        public List<GraphPoint> Points { get; set; }
        public string XAxisTitle { get; set; }
        public string YAxisTitle { get; set; }
        public bool ShowLeadingAndLaggingLabels { get; set; }
        public string WindowTitle { get; set; }
    }
}
