/*
 * Models a grid-monitoring table in which each row has a minimum side and a maximum side, each
 * made of a value adapter and a dt adapter with shared unit labels. MonitoringGridViewModel runs
 * ReadFill in a fixed order: it creates the rows, fills their contents, then registers the
 * adapters of every side not flagged disabled into ControlsList. Derived classes supply those
 * first two steps and the header texts. MonitoringCellTemplateSelector picks an enabled or
 * disabled cell template from the cell's display column and the row's matching flag. On a language
 * change the texts are rebuilt and each enabled adapter's value is rewritten.
 */
#region

using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Galaxy.WPF;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Helpers;
using InverterConfig.Resources;

#endregion

namespace InverterConfig.UI.GridMonitoring
{
    /// <summary>
    /// One table row: the Min* members form the minimum side and the Max* members the maximum side.
    /// The two Disabled flags decide both which cell template is shown and whether that side's
    /// adapters get registered for saving.
    /// </summary>
    public class GridMonitoringLevel : InverterConfigViewModelBase
    {
        #region members

        /// <summary>
        /// Unit label for the dt columns, shared by both sides of the row; ValueUnit plays the same
        /// role for the value columns.
        /// </summary>
        private string dtUnit;

        private bool maxDisabled;

        private SavingParameterAdapter maxDt;

        private SavingParameterAdapter maxValue;

        private bool minDisabled;

        private SavingParameterAdapter minDt;

        private SavingParameterAdapter minValue;

        private string valueUnit;

        #endregion

        #region properties

        public string DtUnit
        {
            get
            {
                return dtUnit;
            }
            set
            {
                dtUnit = value;
                RaisePropertyChanged("DtUnit");
            }
        }

        public bool MaxDisabled
        {
            get
            {
                return maxDisabled;
            }
            set
            {
                maxDisabled = value;
                RaisePropertyChanged("MaxDisabled");
            }
        }

        public SavingParameterAdapter MaxDt
        {
            get
            {
                return maxDt;
            }
            set
            {
                maxDt = value;
                RaisePropertyChanged("MaxDt");
            }
        }

        public SavingParameterAdapter MaxValue
        {
            get
            {
                return maxValue;
            }
            set
            {
                maxValue = value;
                RaisePropertyChanged("MaxValue");
            }
        }

        public bool MinDisabled
        {
            get
            {
                return minDisabled;
            }
            set
            {
                minDisabled = value;
                RaisePropertyChanged("MinDisabled");
            }
        }

        public SavingParameterAdapter MinDt
        {
            get
            {
                return minDt;
            }
            set
            {
                minDt = value;
                RaisePropertyChanged("MinDt");
            }
        }

        public SavingParameterAdapter MinValue
        {
            get
            {
                return minValue;
            }
            set
            {
                minValue = value;
                RaisePropertyChanged("MinValue");
            }
        }

        public string ValueUnit
        {
            get
            {
                return valueUnit;
            }
            set
            {
                valueUnit = value;
                RaisePropertyChanged("ValueUnit");
            }
        }

        #endregion
    }

    public class MonitoringCellTemplateSelector : DataTemplateSelector
    {
        #region members

        /// <summary>
        /// DisplayIndex positions 0 and 1 are the minimum-side columns; every other position counts
        /// as a maximum-side cell.
        /// </summary>
        private const int MIN_VALUES_COLUMN_INDEX = 0;
        private const int MIN_DTS_COLUMN_INDEX = 1;

        #endregion

        #region properties

        public DataTemplate EnabledTemplate { get; set; }

        public DataTemplate DisabledTemplate { get; set; }

        #endregion

        #region methods

        /// <summary>
        /// Walks up from the cell content to the hosting DataGridCell and tests the column's
        /// DisplayIndex. That is the visual position, so reordering columns changes which flag a
        /// cell follows. Items other than GridMonitoringLevel get null. Example: a cell at
        /// DisplayIndex 3 in a row with MaxDisabled true gets DisabledTemplate.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is GridMonitoringLevel)
            {
                var myContainer = TreeHelper.TryFindParent<DataGridCell>(container);
                bool isMinLevelCell = (myContainer.Column.DisplayIndex == MIN_VALUES_COLUMN_INDEX || myContainer.Column.DisplayIndex == MIN_DTS_COLUMN_INDEX);

                var gridMonitoringLevel = (GridMonitoringLevel)item;
                return ChooseTemplate(isMinLevelCell, gridMonitoringLevel);
            }

            return null;
        }

        /// <summary>
        /// Minimum cells follow MinDisabled and all other cells follow MaxDisabled; a false flag
        /// gives EnabledTemplate.
        /// </summary>
        private DataTemplate ChooseTemplate(bool isMinLevelCell, GridMonitoringLevel i)
        {
            if(isMinLevelCell)
            {
                if (!i.MinDisabled)
                {
                    return EnabledTemplate;
                }

                return DisabledTemplate;
            }

            if (!i.MaxDisabled)
            {
                return EnabledTemplate;
            }

            return DisabledTemplate;
        }

        #endregion
    }


    public abstract class MonitoringGridViewModel : SavingViewModel
    {
        #region members

        private string maxDtText;
        private string maxValueText;
        private string minDtText;
        private string minValueText;
        private ObservableCollection<GridMonitoringLevel> monitoringLevels;
        private DataGridHeadersVisibility headersVisibility;
        private bool minsCompletelyDisabled;
        private bool alwaysShowPositiveSign;

        #endregion

        #region constructor

        /// <summary>
        /// CultureLanguage is set to the current culture and headers are shown for rows and columns
        /// before RefreshTexts runs. Because RefreshTexts is abstract, this call reaches the
        /// derived override before the derived constructor body has run, so the override must not
        /// depend on fields that body assigns.
        /// </summary>
        public MonitoringGridViewModel(Core.Connection connection, Galaxy.Services.PasswordsV3.PasswordService passwordService): base(connection, passwordService)
        {
            CultureLanguage = System.Globalization.CultureInfo.CurrentCulture;
            HeadersVisibility = DataGridHeadersVisibility.All;

            RefreshTexts();
        }

        #endregion

        #region properties

        public DataGridHeadersVisibility HeadersVisibility
        {
            get
            {
                return headersVisibility;
            }
            set
            {
                headersVisibility = value;
                RaisePropertyChanged("HeadersVisibility");
            }
        }

        public bool MinsCompletelyDisabled
        {
            get
            {
                return minsCompletelyDisabled;
            }

            set
            {
                minsCompletelyDisabled = value;
                RaisePropertyChanged("MinsCompletelyDisabled");
            }
        }

        public bool AlwaysShowPositiveSign
        {
            get
            {
                return alwaysShowPositiveSign;
            }

            set
            {
                alwaysShowPositiveSign = value;
                RaisePropertyChanged("AlwaysShowPositiveSign");
            }
        }

        public string MaxDtText
        {
            get
            {
                return maxDtText;
            }
            set
            {
                maxDtText = value;
                RaisePropertyChanged("MaxDtText");
            }
        }

        public string MaxValueText
        {
            get
            {
                return maxValueText;
            }
            set
            {
                maxValueText = value;
                RaisePropertyChanged("MaxValueText");
            }
        }

        public string MinDtText
        {
            get
            {
                return minDtText;
            }
            set
            {
                minDtText = value;
                RaisePropertyChanged("MinDtText");
            }
        }

        public string MinValueText
        {
            get
            {
                return minValueText;
            }

            set
            {
                minValueText = value;
                RaisePropertyChanged("MinValueText");
            }
        }

        public ObservableCollection<GridMonitoringLevel> MonitoringLevels
        {
            get
            {
                return monitoringLevels;
            }

            set
            {
                monitoringLevels = value;
                RaisePropertyChanged("MonitoringLevels");
            }
        }

        #endregion

        #region methods

        protected abstract void CreateMonitoringLevels();
        protected abstract void InitMonitoringLevelsContents();
        protected abstract void RefreshTexts();

        /// <summary>
        /// Which adapters enter ControlsList depends on the disabled flags at the moment this runs,
        /// so a side disabled afterwards stays registered. Adapters are added per row as MinValue,
        /// MinDt, MaxValue, MaxDt, skipping disabled sides; calling this twice adds every adapter a
        /// second time.
        /// </summary>
        protected virtual  void FillControlsListWithParameterLevels()
        {
            foreach (var monitoringLevel in MonitoringLevels)
            {
                if (!monitoringLevel.MinDisabled)
                {
                    ControlsList.Add(monitoringLevel.MinValue);
                    ControlsList.Add(monitoringLevel.MinDt);
                }

                if (!monitoringLevel.MaxDisabled)
                {
                    ControlsList.Add(monitoringLevel.MaxValue);
                    ControlsList.Add(monitoringLevel.MaxDt);
                }
            }
        }

        /// <summary>
        /// Order matters: rows must exist before their contents are filled, and
        /// FillControlsListWithParameterLevels reads MonitoringLevels and the disabled flags, so it
        /// comes last.
        /// </summary>
        protected override void ReadFill()
        {
            CreateMonitoringLevels();
            InitMonitoringLevelsContents();
            FillControlsListWithParameterLevels();
        }

        /// <summary>
        /// Header texts are always rebuilt, but numbers only once MonitoringLevels has been set;
        /// before the first ReadFill it can still be null, and RefreshNumbers iterates it.
        /// </summary>
        public override void UpdateLanguageSettings()
        {
            RefreshTexts();

            if (MonitoringLevels != null)
            {
                RefreshNumbers();
            }
        }

        /// <summary>
        /// Covers the same enabled sides that were registered for saving. Each of their adapters
        /// gets ControlValue written twice, first Math.PI and then the value saved just before. The
        /// stored number therefore ends where it started, while the setter has seen a change in
        /// between; for a saved 230 the sequence is 230, 3.14159..., 230.
        /// </summary>
        protected virtual void RefreshNumbers()
        {
            double savedControlValue, savedDtValue;

            foreach (var monitoringLevel in MonitoringLevels)
            {
                if (!monitoringLevel.MinDisabled)
                {
                    savedControlValue = monitoringLevel.MinValue.ControlValue;
                    savedDtValue = monitoringLevel.MinDt.ControlValue;
                    monitoringLevel.MinValue.ControlValue = System.Math.PI;
                    monitoringLevel.MinDt.ControlValue = System.Math.PI;
                    monitoringLevel.MinValue.ControlValue = savedControlValue;
                    monitoringLevel.MinDt.ControlValue = savedDtValue;
                }

                if (!monitoringLevel.MaxDisabled)
                {
                    savedControlValue = monitoringLevel.MaxValue.ControlValue;
                    savedDtValue = monitoringLevel.MaxDt.ControlValue;
                    monitoringLevel.MaxValue.ControlValue = System.Math.PI;
                    monitoringLevel.MaxDt.ControlValue = System.Math.PI;
                    monitoringLevel.MaxValue.ControlValue = savedControlValue;
                    monitoringLevel.MaxDt.ControlValue = savedDtValue;
                }
            }
        }

        #endregion
    }
}
