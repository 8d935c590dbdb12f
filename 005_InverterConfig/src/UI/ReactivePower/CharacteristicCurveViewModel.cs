/*
 * Builds the editable points of a characteristic curve. ReadFill makes eleven short-valued
 * adapters, indexes 0 to 10 under CharacteristicPNU, and registers them in the inherited
 * ControlsList. It also wraps each adapter in a PhaseShiftWrapperViewModel that carries the
 * point's rated value for display. CharacteristicPNU, RatedValueBase and RatedValueIncrement must
 * be set before a read, since ReadFill uses them. A separate lookup maps the curve type's boolean
 * combo value to a localized Lagging or Leading label.
 */
using System;
using InverterConfig.Core.Enums;
using InverterConfig.Core.ParameterAdapters;
using System.Collections.Generic;
using InverterConfig.Resources;

namespace InverterConfig.UI.ReactivePower
{
    public class CharacteristicCurveViewModel : SavingViewModel
    {
        private const short NR_YPOINTS = 10;

        private string ratedValueTitle;
        private List<SavingParameterAdapter> yPoints;
        private List<PhaseShiftWrapperViewModel> extendedYPoints;
               

        #region Constructors
        public CharacteristicCurveViewModel() : base()
        {
            YPoints = new List<SavingParameterAdapter>();
            ExtendedYPoints = new List<PhaseShiftWrapperViewModel>();
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// The dictionary is built anew on every get, so each binding read receives a fresh one.
        /// </summary>
        public IDictionary<bool, string> TypeComboBoxItems
        {
            get { return GetCharacteristicTypeNamePairs(); }
        }

        public int RatedValueBase { get; set; }

        public int RatedValueIncrement { get; set; }

        public ushort CharacteristicPNU { get; set; }

        public string RatedValueTitle {
            get { return ratedValueTitle; }
            set
            {
                ratedValueTitle = value;
                RaisePropertyChanged("RatedValueTitle");
            }
        }

        public List<SavingParameterAdapter> YPoints {
            get { return yPoints; }
            set
            {
                yPoints = value;
                RaisePropertyChanged("YPoints");
            }
        }

        public List<PhaseShiftWrapperViewModel> ExtendedYPoints
        {
            get { return extendedYPoints; }
            set
            {
                extendedYPoints = value;
                RaisePropertyChanged("ExtendedYPoints");
            }
        }
        #endregion Properties

        #region Methods
        protected override void ReadFill()
        {
            base.ReadFill();
            // Each read starts new lists, so the points of an earlier read drop out.
            YPoints = new List<SavingParameterAdapter>();
            ExtendedYPoints = new List<PhaseShiftWrapperViewModel>();
            FillYPoints();
        }

        #region private methods

        private void FillYPoints()
        {
            // The bound is inclusive, so NR_YPOINTS of 10 gives eleven points, indexes 0 through
            // 10.
            for (ushort i = 0; i <= NR_YPOINTS; i++)
            {
                SavingParameterAdapter newYPoint = new ShortParameterAdapter(CharacteristicPNU, i);
                YPoints.Add(newYPoint);
                // The rated value grows linearly with the index. For example, base 0 and increment
                // 10 give 0, 10, and so on up to 100 for the eleven points.
                ExtendedYPoints.Add(new PhaseShiftWrapperViewModel(newYPoint) { RatedValue = RatedValueBase + i * RatedValueIncrement });
            }
            // Only the raw adapters go into ControlsList. The wrappers share those same adapter
            // objects.
            ControlsList.AddRange(YPoints);
        }

        private static IDictionary<bool, string> GetCharacteristicTypeNamePairs()
        {
            IDictionary<bool, string> baudRates = new Dictionary<bool, string>();

            // Only the Lagging and Leading members are added, Lagging under false and Leading
            // under true. Any other member of the enum is skipped.
            foreach (int val in Enum.GetValues(typeof(CharacteristicType)))
            {
                switch (val)
                {
                    case (int)CharacteristicType.Lagging:
                        baudRates.Add(false, InverterConfig.Resources.MainWindow.CharacteristicTypeLagging);
                        break;
                    case (int)CharacteristicType.Leading:
                        baudRates.Add(true, InverterConfig.Resources.MainWindow.CharacteristicTypeLeading);
                        break;
                }
            }

            return baudRates;
        }
        #endregion
        #endregion Methods
    }
}
