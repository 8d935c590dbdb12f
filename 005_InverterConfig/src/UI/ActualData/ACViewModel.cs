/*
 * Shows the AC group of live inverter readings: active and reactive power, three phase voltages,
 * average frequency and three phase currents, each bound to its own parameter adapter.
 * ReadFillSpecific hands the nine adapters to the base class's ControlsList once, and after the
 * first read has filled them, InitializeColumnWidth sizes three column groups from the widest
 * formatted value. SetCompatibilityNumber chooses between per-phase and line-to-line voltage rows.
 * OnSelection clears IsDataUptodate and ReadFinalize sets it again, which is the signal the
 * polling loop in ActualInverterDataViewModel waits for.
 */
using InverterConfig.Core;
using InverterConfig.Core.Constants;
using InverterConfig.Core.Entities;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Resources;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace InverterConfig.UI.ActualData
{
    public class ACViewModel : ActualDataViewModelBase
    {
        /// <summary>
        /// The range 0 to 255 covers every byte, so the filter in
        /// ActualInverterDataViewModel.CompatibilityNumber (CompatibleFrom &lt;= n &lt;=
        /// CompatibleTo) keeps this group for any compatibility number.
        /// </summary>
        public ACViewModel(Connection connection) : base(connection, 0, 255)
        {
            // Only the three current adapters get AllowVisibleNullValue; all other readings keep
            // the adapter's default.
            this.CurrentL1.AllowVisibleNullValue = true;
            this.CurrentL2.AllowVisibleNullValue = true;
            this.CurrentL3.AllowVisibleNullValue = true;
            // Name is read from the resources here and again in UpdateLanguageSettings, so the
            // group caption follows a language change.
            Name = InverterConfig.Resources.MainWindow.ActualInverterValuesEnumAC;

            // "F0" is the standard fixed-point format with no decimals, so a reading of 230.6 is
            // shown as "231".
            this.VoltageL1.FormatString = "F0";
            this.VoltageL2.FormatString = "F0";
            this.VoltageL3.FormatString = "F0";

            this.ReactivePower.FormatString = "F0";
        }

        /// <summary>
        /// Each adapter is created once per view model and exposed read-only, so the instances that
        /// ReadFillSpecific adds to ControlsList are the same ones the view binds to. The second
        /// argument is an index within the parameter: the voltages use indices 0 to 2 of 1121, the
        /// currents use 1 to 3 of 1124, and the frequency uses index 3 of 1122.
        /// </summary>
        public PowerParameterAdapter ActivePower { get; } = new PowerParameterAdapter(1106, 0);

        public FloatParameterAdapter ReactivePower { get; } = new FloatParameterAdapter(Galaxy.Constants.SolSRFirmwareParameters.PowerSetpoint.Id, Galaxy.Constants.SolSRFirmwareParameters.PowerSetpoint.Index.Index1);

        public ActualVoltageParameterAdapter VoltageL1 { get; } = new ActualVoltageParameterAdapter(1121, 0);

        public ActualVoltageParameterAdapter VoltageL2 { get; } = new ActualVoltageParameterAdapter(1121, 1);

        public ActualVoltageParameterAdapter VoltageL3 { get; } = new ActualVoltageParameterAdapter(1121, 2);

        public ActualFrequencyParameterAdapter FrequencyAvg { get; } = new ActualFrequencyParameterAdapter(1122, 3);

        public ActualCurrentParameterAdapter CurrentL1 { get; } = new ActualCurrentParameterAdapter(1124, 1);

        public ActualCurrentParameterAdapter CurrentL2 { get; } = new ActualCurrentParameterAdapter(1124, 2);

        public ActualCurrentParameterAdapter CurrentL3 { get; } = new ActualCurrentParameterAdapter(1124, 3);

        /// <summary>
        /// A per-phase voltage row is visible only when both its adapter reports IsVisible and the
        /// compatibility flag allows it. Until SetCompatibilityNumber runs, the flag is false and
        /// the row stays hidden.
        /// </summary>
        public bool VoltageL1Visible
        {
            get
            {
                return VoltageL1.IsVisible && this.voltageL1Visible;
            }

        }

        public bool VoltageL2Visible
        {
            get
            {
                return VoltageL2.IsVisible && this.voltageL2Visible;
            }
        }

        public bool VoltageL3Visible
        {
            get
            {
                return VoltageL3.IsVisible && this.voltageL3Visible;
            }
        }

        /// <summary>
        /// These flags and the three line-to-line flags below are written only in
        /// SetCompatibilityNumber and default to false.
        /// </summary>
        private bool voltageL1Visible;

        private bool voltageL2Visible;

        private bool voltageL3Visible;

        //
        // Summary:
        //     Line-to-Line voltages are used compatibility Number to 2
        private bool voltageL12Visible;

        /// <summary>
        /// Unlike the per-phase getters, this one depends only on the compatibility flag, so a read
        /// never changes it and ReadFinalize does not re-announce it.
        /// </summary>
        public bool VoltageL12Visible
        {
            get
            {
                return this.voltageL12Visible;
            }
        }

        private bool voltageL23Visible;

        public bool VoltageL23Visible
        {
            get
            {
                return this.voltageL23Visible;
            }
        }

        //
        // Summary:
        //     Used compatibility Number to 2
        private bool voltageL31Visible;

        public bool VoltageL31Visible
        {
            get
            {
                return this.voltageL31Visible;
            }
        }


        /// <summary>
        /// The three minimum widths are in WPF device-independent units and are set by
        /// InitializeColumnWidth. Each setter raises a change so the bound column resizes.
        /// </summary>
        private int currentColumnMinWidth;
        public int CurrentColumnMinWidth
        {
            get
            {
                return this.currentColumnMinWidth;
            }
            set
            {
                this.currentColumnMinWidth = value;
                this.RaisePropertyChanged("CurrentColumnMinWidth");
            }
        }

        private int frequencyColumnMinWidth;
        public int FrequencyColumnMinWidth
        {
            get
            {
                return this.frequencyColumnMinWidth;
            }
            set
            {
                this.frequencyColumnMinWidth = value;
                this.RaisePropertyChanged("FrequencyColumnMinWidth");
            }
        }

        private int voltageColumnMinWidth;
        public int VoltageColumnMinWidth
        {
            get
            {
                return this.voltageColumnMinWidth;
            }
            set
            {
                this.voltageColumnMinWidth = value;
                this.RaisePropertyChanged("VoltageColumnMinWidth");
            }
        }

        /// <summary>
        /// The base call runs first, then the caption is reloaded and the new culture is passed to
        /// every adapter. ControlsList is checked for null before it is used.
        /// </summary>
        public override void UpdateLanguageSettings() 
        {
            base.UpdateLanguageSettings();
            Name = InverterConfig.Resources.MainWindow.ActualInverterValuesEnumAC;
            if (this.ControlsList != null)
                this.ControlsList.ChangeLanguage(this.CultureLanguage);
        }

        /// <summary>
        /// The base ReadFill calls this only while readFillExecuted is false, so the nine adapters
        /// are added once. Because this list never depends on the compatibility number, it is not
        /// cleared first, unlike in DCViewModel.
        /// </summary>
        protected override void ReadFillSpecific()
        {
            ControlsList.Add(ActivePower);
            ControlsList.Add(ReactivePower);
            ControlsList.Add(VoltageL1);
            ControlsList.Add(VoltageL2);
            ControlsList.Add(VoltageL3);
            ControlsList.Add(FrequencyAvg);
            ControlsList.Add(CurrentL1);
            ControlsList.Add(CurrentL2);
            ControlsList.Add(CurrentL3);
        }

        /// <summary>
        /// The base ReadLoad calls this once, after ReadFill has run, and again only after
        /// MinWidthIsSet has been cleared. The three calls do not depend on each other's results.
        /// </summary>
        protected override void InitializeColumnWidth()
        {
            InitializeCurrentColumnWidth();
            InitializeVoltageColumnWidth();
            InitializeFrequenciesColumnWidth();
        }

        /// <summary>
        /// The voltage column also holds reactive power, so all four values decide its width. Max
        /// compares numbers, so the width follows the highest value rather than the longest string.
        /// </summary>
        private void InitializeVoltageColumnWidth()
        {
            double[] array = new double[]
            {
                ReactivePower.ControlValue,
                VoltageL1.ControlValue,
                VoltageL2.ControlValue,
                VoltageL3.ControlValue
            };
            // "N0" rounds to whole numbers and adds the current culture's group separators; for
            // example, 23456.7 becomes "23,457" under en-US.
            string s = array.Max().ToString("N0");
            // The string is measured in the default typeface at an em size of 11, so the measured
            // width matches the text as drawn in the grid.
            FormattedText formattedText = new FormattedText(
                s, CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, GlobalConstants.DefaultTypeFace, 11.0,
                System.Windows.Media.Brushes.Black);
            double num = formattedText.Width;
            // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
            // neighbour, so 52.5 becomes 52 and the minimum width becomes 69 once the fixed
            // 17-unit margin is added.
            this.VoltageColumnMinWidth = Convert.ToInt32(num) + 17;
        }

        /// <summary>
        /// The frequency column holds a single value, measured with two decimals; for example, 50
        /// becomes "50.00".
        /// </summary>
        private void InitializeFrequenciesColumnWidth()
        {
            double[] array = new double[]
            {
                FrequencyAvg.ControlValue
            };
            string s = array.Max().ToString("N2");
            FormattedText formattedText = new FormattedText(
                s, CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, GlobalConstants.DefaultTypeFace, 11.0,
                System.Windows.Media.Brushes.Black);
            double num = formattedText.Width;
            this.FrequencyColumnMinWidth = Convert.ToInt32(num) + 17;
        }

        /// <summary>
        /// Active power shares the current column, so it and the three phase currents decide the
        /// width, each formatted with one decimal ("N1").
        /// </summary>
        private void InitializeCurrentColumnWidth()
        {
            double[] array = new double[]
            {
                ActivePower.ControlValue,
                CurrentL1.ControlValue,
                CurrentL2.ControlValue,
                CurrentL3.ControlValue
            };
            string s = array.Max().ToString("N1");
            FormattedText formattedText = new FormattedText(
                s, CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, GlobalConstants.DefaultTypeFace, 11.0,
                System.Windows.Media.Brushes.Black);
            double num = formattedText.Width;
            this.CurrentColumnMinWidth = Convert.ToInt32(num) + 17;
        }

        /// <summary>
        /// Clearing the flag on selection makes ReadParametersUntilUptodate keep reading this group
        /// until ReadFinalize reports fresh data.
        /// </summary>
        public override void OnSelection()
        {
            IsDataUptodate = false;
        }

        protected override void ReadFinalize()
        {
            base.ReadFinalize();
            // The per-phase getters also depend on the adapters' visibility, which a read changes.
            this.RaisePropertyChanged("VoltageL1Visible");
            this.RaisePropertyChanged("VoltageL2Visible");
            this.RaisePropertyChanged("VoltageL3Visible");
            // This is set last, after the base finalization and the notifications, so the poller
            // sees the group as up to date only when everything has been published.
            IsDataUptodate = true;
        }

        /// <summary>
        /// A number of 2 or more shows the three line-to-line rows and hides the per-phase rows; 0
        /// or 1 does the reverse, so exactly one set is enabled. For example, an input of 2 gives
        /// VoltageL12Visible true and VoltageL1Visible false. All six are notified because none of
        /// these properties has a setter that would raise the change itself.
        /// </summary>
        public override void SetCompatibilityNumber(byte inCompatibilityNumber)
        {
            if (inCompatibilityNumber >= 2)
            {
                this.voltageL12Visible = true;
                this.voltageL23Visible = true;
                this.voltageL31Visible = true;
                this.voltageL1Visible = false;
                this.voltageL2Visible = false;
                this.voltageL3Visible = false;
            }
            else
            {
                this.voltageL12Visible = false;
                this.voltageL23Visible = false;
                this.voltageL31Visible = false;
                this.voltageL1Visible = true;
                this.voltageL2Visible = true;
                this.voltageL3Visible = true;
            }
            this.RaisePropertyChanged("VoltageL12Visible");
            this.RaisePropertyChanged("VoltageL23Visible");
            this.RaisePropertyChanged("VoltageL31Visible");

            this.RaisePropertyChanged("VoltageL1Visible");
            this.RaisePropertyChanged("VoltageL2Visible");
            this.RaisePropertyChanged("VoltageL3Visible");
        }
    }
}
