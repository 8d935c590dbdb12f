/*
 * Shows the inverter's grid-management readings and derives a power-reduction percentage from
 * them. ReadFillSpecific adds the phase-shift setpoint, maximum power, rated AC power and active
 * derating function adapters to ControlsList. ReadFinalize then drops invisible entries and
 * computes PowerReduction as maximum power over rated power in percent. When that percentage is
 * not 100, it turns the derating-function code into a localized ReductionReason. Column widths are
 * measured from rendered text so the bound grid can fit its values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Galaxy.Constants;
using Galaxy.Extensions;
using InverterConfig.Core;
using InverterConfig.Core.Constants;
using InverterConfig.Core.Entities;
using InverterConfig.Core.ParameterAdapters;

namespace InverterConfig.UI.ActualData
{
    public class GridManagementViewModel : ActualDataViewModelBase
    {
        /// <summary>
        /// Tolerance passed to NearlyEqual in ReadFinalize when deciding whether the computed
        /// percentage counts as 100.
        /// </summary>
        private const double POWER_REDUCTION_PRECISION = 0.001;
        
        /// <summary>
        /// Created once per instance and read in ReadFinalize as the numerator of the
        /// PowerReduction ratio.
        /// </summary>
        public ReadingParameterAdapter MaximumPower { get; } = new FloatParameterAdapter(
            SolSRFirmwareParameters.MaximumPower.Id, 
            SolSRFirmwareParameters.MaximumPower.Index.Default);

        /// <summary>
        /// Denominator of the PowerReduction ratio; it is addressed by a plain parameter id and
        /// index rather than a named firmware constant.
        /// </summary>
        public ReadingParameterAdapter RatedACPower { get; }  = new UintParameterAdapter(
            1450, 0);

        /// <summary>
        /// Maps derating-function codes 1 to 10 to localized texts; ReadFinalize shows any other
        /// code through the PowerReductionReasonCode format instead.
        /// </summary>
        private Dictionary<int, string> powerReductionReasons;
        private int sensorsColumnMinWidth;
        private int sensorsInteriorColumnMinWidth;
        private bool reductionReasonVisible;
        private string reductionReason;

        public GridManagementViewModel(Connection connection) : base(connection, 0, 255)
        {
            Name = Resources.MainWindow.ActualInverterValuesEnumGridManagement;
            // PowerReduction is never added to ControlsList; its ControlValue is computed in
            // ReadFinalize rather than read, so the visibility filter there does not remove it.
            PowerReduction = new FloatParameterAdapter(0, 0x00) { IsVisible = true, MeasurementUnit = "%", FormatString = "N1" };
            // Hidden from the start, so the visibility filter in ReadFinalize removes it from
            // ControlsList unless IsVisible changes; its Text is still used to size the column.
            CurrentPhaseShiftSetPoint = new DegreeParameterAdapter(
                SolSRFirmwareParameters.PowerSetpoint.Id,
                (ushort)SolSRFirmwareParameters.PowerSetpoint.Index.Index1)
                {
                    IsVisible = false
                };

            ActiveDeratingFunction = new UintParameterAdapter(
                SolSRFirmwareParameters.ActiveDerateFunction.Id,
                (ushort)SolSRFirmwareParameters.ActiveDerateFunction.Index.ActivePower);

            // Stays hidden until a read yields a percentage other than 100.
            ReductionReasonVisible = false;

            InitPowerReductionReasons();
        }

        /// <summary>
        /// Rebuilds the whole dictionary, so the texts follow the resource culture current at the
        /// call; UpdateLanguageSettings calls it again after a language change.
        /// </summary>
        private void InitPowerReductionReasons()
        {
            powerReductionReasons = new Dictionary<int, string>
                {
                    { 1, Resources.PowerReductionReasons.MaxCurrentInverter },
                    { 2, Resources.PowerReductionReasons.SimpleDeviceTemperature },
                    { 3, Resources.PowerReductionReasons.AcDcPowerCurve },
                    { 4, Resources.PowerReductionReasons.CustomerInverter },
                    { 5, Resources.PowerReductionReasons.RemoteInverter },
                    { 6, Resources.PowerReductionReasons.StartUpInverter },
                    { 7, Resources.PowerReductionReasons.GridFrequencyNSR },
                    { 8, Resources.PowerReductionReasons.GridFrequencyMSR },
                    { 9, Resources.PowerReductionReasons.GridFrequencyCEI016 },
                    { 10, Resources.PowerReductionReasons.GridVoltageCEI016 },
                };
        }

        public int ColumnMinWidth
        {
            get { return sensorsColumnMinWidth; }
            set
            {
                sensorsColumnMinWidth = value;
                RaisePropertyChanged(nameof(ColumnMinWidth));
            }
        }

        public int InteriorColumnMinWidth
        {
            get { return sensorsInteriorColumnMinWidth; }
            set
            {
                sensorsInteriorColumnMinWidth = value;
                RaisePropertyChanged(nameof(InteriorColumnMinWidth));
            }
        }

        public bool ReductionReasonVisible
        {
            get { return reductionReasonVisible; }
            set
            {
                reductionReasonVisible = value;
                RaisePropertyChanged(nameof(ReductionReasonVisible));
            }
        }

        public string ReductionReason
        {
            get { return reductionReason; }
            set
            {
                reductionReason = value;
                RaisePropertyChanged(nameof(ReductionReason));
            }
        }

        public ReadingParameterAdapter CurrentPhaseShiftSetPoint { get; set; }

        public ReadingParameterAdapter ActiveDeratingFunction { get; set; }

        public ReadingParameterAdapter PowerReduction { get; set; }

        /// <summary>
        /// Only the dictionary is rebuilt here, so an already assigned ReductionReason keeps its
        /// old language until ReadFinalize runs again.
        /// </summary>
        public override void UpdateLanguageSettings()
        {
            base.UpdateLanguageSettings();
            Name = Resources.MainWindow.ActualInverterValuesEnumGridManagement;
            InitPowerReductionReasons();
            if (ControlsList != null)
            {
                ControlsList.ChangeLanguage(CultureLanguage);
            }
        }

        /// <summary>
        /// Adds the four adapters that are read; PowerReduction is left out because it is derived,
        /// not read.
        /// </summary>
        protected override void ReadFillSpecific()
        {
            ControlsList.Add(CurrentPhaseShiftSetPoint);
            ControlsList.Add(MaximumPower);
            ControlsList.Add(RatedACPower);
            ControlsList.Add(ActiveDeratingFunction);
        }

        /// <summary>
        /// Measures the rendered Text of the phase-shift setpoint and of PowerReduction in the
        /// default typeface at size 11 and keeps the wider one. Example: widths 38.2 and 42.6 give
        /// Convert.ToInt32(42.6) = 43, plus 17 padding = 60.
        /// </summary>
        private void determineColumnWidth()
        {

            var textPaddingOffset = 17;
            var type = GlobalConstants.DefaultTypeFace;

            var shiftSetPoint = new FormattedText(CurrentPhaseShiftSetPoint.Text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,type , 11, Brushes.Black);
            var powerReduction = new FormattedText(PowerReduction.Text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, type, 11, Brushes.Black);

            var width = System.Math.Max(shiftSetPoint.Width, powerReduction.Width);
            ColumnMinWidth = Convert.ToInt32(width) + textPaddingOffset; 
        }

        protected override void ReadFinalize()
        {
            base.ReadFinalize();

            // Replaces the list with only the visible adapters, so hidden ones such as the
            // phase-shift setpoint drop out of the bound list.
            ControlsList = ControlsList.Where(c => c.IsVisible).ToList();

            // Example: MaximumPower 4000 and RatedACPower 5000 give 0.8 * 100 = 80 percent, which
            // makes the reduction reason visible.
            PowerReduction.ControlValue = (MaximumPower.ControlValue/RatedACPower.ControlValue)*100d;

            ReductionReasonVisible = !PowerReduction.ControlValue.NearlyEqual(100d,POWER_REDUCTION_PRECISION);

            determineColumnWidth();

            // When the reason is hidden, ReductionReason is not cleared and keeps its last value.
            if (ReductionReasonVisible)
            {
                // The code is converted to int so it can be used as a key into
                // powerReductionReasons.
                var deratingFunction = (int) ActiveDeratingFunction.ControlValue;
                if (powerReductionReasons.Keys.Contains(deratingFunction))
                {
                    ReductionReason = powerReductionReasons[deratingFunction];
                }
                else
                {
                    // An unmapped code, for example 12, is inserted into the localized
                    // PowerReductionReasonCode template, so the raw number is still shown.
                    ReductionReason = Resources.PowerReductionReasons.PowerReductionReasonCode.SafeFormat(deratingFunction);
                }
            }

            // Marks the read as complete; OnSelection resets this flag.
            IsDataUptodate = true;
        }

        /// <summary>
        /// Sizes ColumnMinWidth from the larger numeric value of PowerReduction and the phase-shift
        /// setpoint, formatted with N0, so 80.4 becomes "80". Both this method and
        /// determineColumnWidth write ColumnMinWidth, so whichever runs last decides the width.
        /// </summary>
        protected override void InitializeColumnWidth()
        {
            try
            {
                const int textPaddingOffset = 17;
                var type = GlobalConstants.DefaultTypeFace;
                var maxValue = new[] { PowerReduction.ControlValue, CurrentPhaseShiftSetPoint.ControlValue }.Max().ToString("N0");
                var formattedText = new FormattedText(maxValue, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, type, 11, Brushes.Black);
                var textWidth = formattedText.Width;
                ColumnMinWidth = Convert.ToInt32(textWidth) + textPaddingOffset;
            }
            catch (System.NullReferenceException e)
            {
                // A NullReferenceException here leaves ColumnMinWidth at its previous value and is
                // only logged.
                Log.Warn("Unable to calculate widths because controls are not initialized", e); 
            }
            
        }

        /// <summary>
        /// Marks the data as stale when the view is selected; ReadFinalize sets the flag back to
        /// true.
        /// </summary>
        public override void OnSelection()
        {
            IsDataUptodate = false;
        }
    }
}
