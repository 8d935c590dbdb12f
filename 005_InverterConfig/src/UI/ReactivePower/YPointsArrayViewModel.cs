/*
 * Holds a 21-point characteristic read from parameter 1005, with one adapter per sub-index. Each
 * ReadFill refills YPoints and ExtendedYPoints in place and labels the points 90 to 110. It then
 * splits the wrappers into two display halves and registers all adapters in ControlsList.
 */
using System.Collections.Generic;
using InverterConfig.Core.ParameterAdapters;

namespace InverterConfig.UI.ReactivePower
{
    public class YPointsArrayViewModel : SavingViewModel
    {
        /// <summary>
        /// Covers sub-indices 0 to 20; the byte loop counter in FillYPoints is large enough for
        /// this count.
        /// </summary>
        private const short NR_YPOINTS = 21;

        private List<SavingParameterAdapter> yPoints;
        private List<YPointWrapperViewModel> extendedYPoints;

        public YPointsArrayViewModel()
        {
            YPoints = new List<SavingParameterAdapter>();
            ExtendedYPoints = new List<YPointWrapperViewModel>();
        }


        public List<SavingParameterAdapter> YPoints
        {
            get { return yPoints; }
            set
            {
                yPoints = value;
                RaisePropertyChanged("YPoints");
            }
        }

        public List<YPointWrapperViewModel> ExtendedYPoints
        {
            get { return extendedYPoints; }
            set
            {
                extendedYPoints = value;
                RaisePropertyChanged("ExtendedYPoints");
            }
        }
        /// <summary>
        /// First half of ExtendedYPoints, rebuilt as a new list on every fill.
        /// </summary>
        private List<YPointWrapperViewModel> extendedYPoints1;

        public List<YPointWrapperViewModel> ExtendedYPoints1
        {
            get { return extendedYPoints1; }
            set { extendedYPoints1 = value;
            RaisePropertyChanged("ExtendedYPoints1");
            }
        }
        private List<YPointWrapperViewModel> extendedYPoints2;

        public List<YPointWrapperViewModel> ExtendedYPoints2
        {
            get { return extendedYPoints2; }
            set { extendedYPoints2 = value;
            RaisePropertyChanged("ExtendedYPoints2");
        }
        }


        protected override void ReadFill()
        {
            base.ReadFill();
            FillYPoints();
        }

        /// <summary>
        /// Each read refills the lists; ExtendedYPoints stays the same list, because the linear
        /// interpolation settings hold it.
        /// </summary>
        private void FillYPoints()
        {
            YPoints.Clear();
            ExtendedYPoints.Clear();
            // For i = 0 the point is sub-index 0, labelled 90; for i = 20 it is sub-index 20,
            // labelled 110.
            for (byte i = 0; i < NR_YPOINTS; i++)
            {
                // Because this is a characteristic, the ParameterAdpater.SubIndex corresponds to the indexed pointvalue
                var yPoint = new IntParameterAdapter(1005, i);
                YPoints.Add(yPoint);

                // The wrapper holds the same adapter object as YPoints, so an edit through either
                // list changes the same value.
                ExtendedYPoints.Add(new YPointWrapperViewModel
                                        {
                                            RatedVoltage = 90 + i,
                                            ParameterAdapter = yPoint
                                        });
            }
            // GetRange copies the wrapper references into new lists: indices 0 to 10 (labels 90 to
            // 100) and 11 to 20 (labels 101 to 110). Assigning through the setters notifies
            // bindings of the new lists.
            ExtendedYPoints1 = ExtendedYPoints.GetRange(0, 11);
            ExtendedYPoints2 = ExtendedYPoints.GetRange(11, 10);
               

			// Every fill appends the 21 new adapters to ControlsList.
			this.ControlsList.AddRange(YPoints);
        }

    }
}
