/*
 * Turns one HysteresisChartArguments into point series for a hysteresis chart. SetUp stores the
 * arguments and then fills every series from them, so it must run once after construction, while
 * the six collections are still empty. The collections are never cleared, so a second call appends
 * a second set. Two step lines trace the inner and outer switching paths, and the forward,
 * reverse, up and down series place arrow markers on the loop. Three flags report whether no
 * threshold equals 90, 100 or 110.
 */
using DevExpress.Xpf.Charts;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace InverterConfig.UI.ReactivePower
{
	public class HysteresisChartWindowViewModel : InverterConfigViewModelBase
    {
        #region Private fields

        /// <summary>
        /// Inner step line with six points; the next field is the outer step line with four points,
        /// both built in SetUp.
        /// </summary>
        private ObservableCollection<SeriesPoint> graphLinePoints;

        private ObservableCollection<SeriesPoint> graphLinePoints2;
        /// <summary>
        /// Arrow marker series; each holds exactly two points after SetUp.
        /// </summary>
        private ObservableCollection<SeriesPoint> forwardArrows;
        private ObservableCollection<SeriesPoint> reverseArrows;
        private ObservableCollection<SeriesPoint> upArrows;
        private ObservableCollection<SeriesPoint> downArrows;
        /// <summary>
        /// Each is true unless one of the four thresholds equals the number in its name; only
        /// InitLabels sets them.
        /// </summary>
        private bool ninetyPercentVisible;
        private bool hundredPercentVisible;
        private bool hundredAndTenPercentVisible;

        #endregion

        /// <summary>
        /// The series are created here so bindings see non-null collections before SetUp runs;
        /// SetUp adds to these same instances rather than replacing them.
        /// </summary>
        public HysteresisChartWindowViewModel()
        {
            GraphLinePoints = new ObservableCollection<SeriesPoint>();
            GraphLinePoints2 = new ObservableCollection<SeriesPoint>();
            ForwardArrows = new ObservableCollection<SeriesPoint>();
            ReverseArrows = new ObservableCollection<SeriesPoint>();
            UpArrows = new ObservableCollection<SeriesPoint>();
            DownArrows = new ObservableCollection<SeriesPoint>();
        }

        public override void SetUp(object[] args)
        {
            // args[0] must be a HysteresisChartArguments: the as-cast yields null for anything
            // else, and every Init method below dereferences ChartArguments.
            ChartArguments = args[0] as HysteresisChartArguments;

            InitAllLinePointsFromChartArguments();

            InitChartMarkPointsFromChartArguments();
        }

        #region Exposed properties
        public HysteresisChartArguments ChartArguments { get; set; }

        public ObservableCollection<SeriesPoint> GraphLinePoints
        {
            get
            {
                return graphLinePoints;
            }
            set
            {
                graphLinePoints = value;
                RaisePropertyChanged("GraphLinePoints");
            }
        }

        public ObservableCollection<SeriesPoint> GraphLinePoints2
        {
            get
            {
                return graphLinePoints2;
            }
            set
            {
                graphLinePoints2 = value;
                RaisePropertyChanged("GraphLinePoints2");
            }
        }

        public ObservableCollection<SeriesPoint> ForwardArrows
        {
            get
            {
                return forwardArrows;
            }
            set
            {
                forwardArrows = value;
                RaisePropertyChanged("ForwardArrows");
            }
        }

        public ObservableCollection<SeriesPoint> ReverseArrows
        {
            get
            {
                return reverseArrows;
            }
            set
            {
                reverseArrows = value;
                RaisePropertyChanged("ReverseArrows");
            }
        }

        public ObservableCollection<SeriesPoint> UpArrows
        {
            get
            {
                return upArrows;
            }
            set
            {
                upArrows = value;
                RaisePropertyChanged("UpArrows");
            }
        }


        public ObservableCollection<SeriesPoint> DownArrows
        {
            get
            {
                return downArrows;
            }
            set
            {
                downArrows = value;
                RaisePropertyChanged("DownArrows");
            }
        }
        public bool NinetyPercentVisible
        {
            get
            {
                return ninetyPercentVisible;
            }
            set
            {
                ninetyPercentVisible = value;
                RaisePropertyChanged("NinetyPercentVisible");
            }
        }
        public bool HundredPercentVisible
        {
            get
            {
                return hundredPercentVisible;
            }
            set
            {
                hundredPercentVisible = value;
                RaisePropertyChanged("HundredPercentVisible");
            }
        }
        public bool HundredAndTenPercentVisible
        {
            get
            {
                return hundredAndTenPercentVisible;
            }
            set
            {
                hundredAndTenPercentVisible = value;
                RaisePropertyChanged("HundredAndTenPercentVisible");
            }
        }
        #endregion

        #region Private methods

        private void InitAllLinePointsFromChartArguments()
        {
            InitGraphLinePointsFromChartArguments();
            InitGraphLinePoints2FromChartArguments();
        }

        private void InitChartMarkPointsFromChartArguments()
        {
            InitForwardMarkPoints();
            InitReverseMarkPoints();
            InitUpMarkPoints();
            InitDownMarkPoints();
            InitLabels();

        }

        private void InitLabels()
        {
            // Compares the decimal text of each threshold with "90", "100" and "110", and only
            // membership matters, not order. For example, LowValueOnTreshold 90 and
            // HighValueOffTreshold 110 make NinetyPercentVisible and HundredAndTenPercentVisible
            // false and leave HundredPercentVisible true.
            var ts = new System.Collections.Generic.List<uint>()
            {
                ChartArguments.LowValueOnTreshold,
                ChartArguments.LowValueOffTreshold,
                ChartArguments.HighValueOffTreshold,
                ChartArguments.HighValueOnTreshold
            };

            NinetyPercentVisible = !ts.Any(x => x.ToString().Equals("90"));
            HundredPercentVisible = !ts.Any(x => x.ToString().Equals("100"));
            HundredAndTenPercentVisible = !ts.Any(x => x.ToString().Equals("110"));
        }

        private void InitGraphLinePointsFromChartArguments()
        {
            // Inner path: it switches from LowValue to NeutralValue at the larger low threshold
            // and from NeutralValue to HighValue at the smaller high threshold, with fixed ends at
            // "90" and "110". Two points share each switch argument, so the line is vertical
            // there. Example: low thresholds 95 and 97 and high thresholds 103 and 105 give 90
            // Low, 97 Low, 97 Neutral, 103 Neutral, 103 High, 110 High.
            uint activationTreshold = Math.Max(ChartArguments.LowValueOnTreshold, ChartArguments.LowValueOffTreshold);
            uint deactivationTreshold = Math.Min(ChartArguments.HighValueOnTreshold, ChartArguments.HighValueOffTreshold);
            GraphLinePoints.Add(new SeriesPoint()
            {
                Argument = "90",
                Value = ChartArguments.LowValue

            });

            GraphLinePoints.Add(new SeriesPoint()
            {
                Argument = activationTreshold.ToString(),
                Value = ChartArguments.LowValue
            });

            GraphLinePoints.Add(new SeriesPoint()
            {
                Argument = activationTreshold.ToString(),
                Value = ChartArguments.NeutralValue
            });

            GraphLinePoints.Add(new SeriesPoint()
            {
                Argument = deactivationTreshold.ToString(),
                Value = ChartArguments.NeutralValue

            });

            GraphLinePoints.Add(new SeriesPoint()
            {
                Argument = deactivationTreshold.ToString(),
                Value = ChartArguments.HighValue

            });

            GraphLinePoints.Add(new SeriesPoint()
            {
                Argument = "110",
                Value = ChartArguments.HighValue

            });
        }

        private void InitGraphLinePoints2FromChartArguments()
        {
            // Outer path: it uses the smaller low threshold and the larger high threshold and has
            // only the four corner points, with no end segments. With the same example it is 95
            // Low, 95 Neutral, 105 Neutral, 105 High, so the two lines enclose the spans from 95
            // to 97 and from 103 to 105.
            uint activationTreshold = Math.Min(ChartArguments.LowValueOnTreshold, ChartArguments.LowValueOffTreshold);
            uint deactivationTreshold = Math.Max(ChartArguments.HighValueOnTreshold, ChartArguments.HighValueOffTreshold);
            GraphLinePoints2.Add(new SeriesPoint()
            {

                Argument = activationTreshold.ToString(),
                Value = ChartArguments.LowValue
            });

            GraphLinePoints2.Add(new SeriesPoint()
            {
                Argument = activationTreshold.ToString(),
                Value = ChartArguments.NeutralValue
            });

            GraphLinePoints2.Add(new SeriesPoint()
            {
                Argument = deactivationTreshold.ToString(),
                Value = ChartArguments.NeutralValue

            });

            GraphLinePoints2.Add(new SeriesPoint()
            {
                Argument = deactivationTreshold.ToString(),
                Value = ChartArguments.HighValue

            });
        }

        private void InitForwardMarkPoints()
        {
            // Arrow X positions are the midpoints of each threshold pair. Casting one side to int
            // makes the subtraction long arithmetic, so an On threshold below its Off threshold
            // gives a negative half-gap rather than a wrapped uint. Example: high Off 103 and high
            // On 105 give 104, and low On 95 and low Off 97 give 96. Forward markers sit on the
            // Neutral level at the high midpoint and on the Low level at the low midpoint.
            // InvariantCulture writes a half value such as 104.5 with a period.
            double activationTresholdMiddleIndex = ChartArguments.HighValueOffTreshold +
                ((int)ChartArguments.HighValueOnTreshold - ChartArguments.HighValueOffTreshold) / (double)2;
            ForwardArrows.Add(new SeriesPoint()
            {
                Argument = activationTresholdMiddleIndex.ToString(CultureInfo.InvariantCulture),
                Value = ChartArguments.NeutralValue
            });

            double deactivationTresholdMiddleIndex = ChartArguments.LowValueOnTreshold +
                ((int)ChartArguments.LowValueOffTreshold - ChartArguments.LowValueOnTreshold) / (double)2;
            ForwardArrows.Add(new SeriesPoint()
            {
                Argument = deactivationTresholdMiddleIndex.ToString(CultureInfo.InvariantCulture),
                Value = ChartArguments.LowValue
            });
        }

        private void InitReverseMarkPoints()
        {
            // These use the same midpoints as the forward markers but the other level of each
            // pair: the low midpoint on the Neutral level and the high midpoint on the High level.
            // With the example above that gives 96 Neutral and 104 High.
            double activationTresholdMiddleIndex = ChartArguments.LowValueOnTreshold +
                ((int)ChartArguments.LowValueOffTreshold - ChartArguments.LowValueOnTreshold) / (double)2;
            ReverseArrows.Add(new SeriesPoint()
            {
                Argument = activationTresholdMiddleIndex.ToString(CultureInfo.InvariantCulture),
                Value = ChartArguments.NeutralValue
            });

            double deactivationTresholdMiddleIndex = ChartArguments.HighValueOffTreshold +
              ((int)ChartArguments.HighValueOnTreshold - ChartArguments.HighValueOffTreshold) / (double)2;

            ReverseArrows.Add(new SeriesPoint()
            {
                Argument = deactivationTresholdMiddleIndex.ToString(CultureInfo.InvariantCulture),
                Value = ChartArguments.HighValue
            });
        }

        private void InitUpMarkPoints()
        {
            // Vertical arrows sit halfway between two output levels, computed in double so an odd
            // gap keeps its half. LowValue -10 and NeutralValue 0 give -5, and NeutralValue 0 and
            // HighValue 15 give 7.5. Up markers use the low Off threshold and the high On
            // threshold as X.
            double lowActivationTresholdChartArguments = ChartArguments.LowValue +
                (ChartArguments.NeutralValue - ChartArguments.LowValue) / (double)2;

            double highDeactivationTresholdChartArguments = ChartArguments.NeutralValue +
               (ChartArguments.HighValue - ChartArguments.NeutralValue) / (double)2;

            UpArrows.Add(new SeriesPoint()
            {
                Argument = ChartArguments.LowValueOffTreshold.ToString(CultureInfo.InvariantCulture),
                Value = lowActivationTresholdChartArguments
            });

            UpArrows.Add(new SeriesPoint()
            {
                Argument = ChartArguments.HighValueOnTreshold.ToString(CultureInfo.InvariantCulture),
                Value = highDeactivationTresholdChartArguments
            });
        }

        private void InitDownMarkPoints()
        {
            // These mirror the up markers, using the same two Y midpoints but placed at the low On
            // threshold and the high Off threshold, for example 95 and 103 with the earlier
            // thresholds.
            double lowActivationTresholdChartArguments = ChartArguments.LowValue +
             (ChartArguments.NeutralValue - ChartArguments.LowValue) / (double)2;

            double highDeactivationTresholdChartArguments = ChartArguments.NeutralValue +
               (ChartArguments.HighValue - ChartArguments.NeutralValue) / (double)2;

            DownArrows.Add(new SeriesPoint()
            {
                Argument = ChartArguments.LowValueOnTreshold.ToString(CultureInfo.InvariantCulture),
                Value = lowActivationTresholdChartArguments
            });

            DownArrows.Add(new SeriesPoint()
            {
                Argument = ChartArguments.HighValueOffTreshold.ToString(CultureInfo.InvariantCulture),
                Value = highDeactivationTresholdChartArguments
            });
        }
        #endregion

    }
}
