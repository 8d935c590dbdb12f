/*
 * Shows the inverter's temperature and irradiance sensor readings. ReadFillSpecific creates six
 * scaled adapters through ParameterAdapterFactory in the configured unit system, stores them in
 * notifying properties and adds them to ControlsList. RefreshSystemOfUnits later reassigns their
 * units. InitializeColumnWidth sizes two columns separately: one from the heat sinks, panel
 * temperature and radiation, and one from the two interior temperatures. OnSelection and
 * ReadFinalize toggle IsDataUptodate around a read.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Galaxy.Constants;
using InverterConfig.Core;
using InverterConfig.Core.Constants;
using InverterConfig.Core.Entities;
using InverterConfig.Core.Managers;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Properties;
using InverterConfig.Resources;

namespace InverterConfig.UI.ActualData
{
    public class SensorsViewModel : ActualDataViewModelBase
    {
        /// <summary>
        /// Value set as Radiation's NullValue in ReadFillSpecific, paired there with
        /// AllowVisibleNullValue set to false.
        /// </summary>
        private const double NoSensorAttachedValue = -3276.6;

        private const string NoValue = "-";

        /// <summary>
        /// These backing fields stay null until ReadFillSpecific assigns them; the public setters
        /// raise PropertyChanged so bound views switch to newly created adapters.
        /// </summary>
        private ScaledParameterAdapter<Cureos.Measures.Quantities.HeatFluxDensity> radiation;
        private ScaledParameterAdapter<Cureos.Measures.Quantities.Temperature> heatSink1;
        private ScaledParameterAdapter<Cureos.Measures.Quantities.Temperature> heatSink2;
        private ScaledParameterAdapter<Cureos.Measures.Quantities.Temperature> interior1;
        private ScaledParameterAdapter<Cureos.Measures.Quantities.Temperature> interior2;
        private ScaledParameterAdapter<Cureos.Measures.Quantities.Temperature> panelTemperature;

        /// <summary>
        /// ColumnMinWidth covers the heat sinks, panel temperature and radiation;
        /// interiorColumnMinWidth covers only the interior pair.
        /// </summary>
        private int columnMinWidth;
        private int interiorColumnMinWidth;

        public SensorsViewModel(Connection connection) : base(connection, 0, 1)
        {
            Name = InverterConfig.Resources.MainWindow.ActualInverterValuesEnumSensors;
        }

        public int ColumnMinWidth
        {
            get { return columnMinWidth; }
            set
            {
                columnMinWidth = value;
                RaisePropertyChanged(nameof(ColumnMinWidth));
            }
        }

        public int InteriorColumnMinWidth
        {
            get { return interiorColumnMinWidth; }
            set
            {
                interiorColumnMinWidth = value;
                RaisePropertyChanged(nameof(InteriorColumnMinWidth));
            }
        }

        public ScaledParameterAdapter<Cureos.Measures.Quantities.HeatFluxDensity> Radiation
        {
            get { return radiation; }
            set
            {
                radiation = value;
                RaisePropertyChanged(nameof(Radiation));
            }
        }

        public ScaledParameterAdapter<Cureos.Measures.Quantities.Temperature> HeatSink1
        {
            get { return heatSink1; }
            set
            {
                heatSink1 = value;
                RaisePropertyChanged(nameof(HeatSink1));
            }
        }

        public ScaledParameterAdapter<Cureos.Measures.Quantities.Temperature> HeatSink2
        {
            get { return heatSink2; }
            set
            {
                heatSink2 = value;
                RaisePropertyChanged(nameof(HeatSink2));
            }
        }

        public ScaledParameterAdapter<Cureos.Measures.Quantities.Temperature> Interior1
        {
            get { return interior1; }
            set
            {
                interior1 = value;
                RaisePropertyChanged(nameof(Interior1));
            }
        }

        public ScaledParameterAdapter<Cureos.Measures.Quantities.Temperature> Interior2
        {
            get { return interior2; }
            set
            {
                interior2 = value;
                RaisePropertyChanged(nameof(Interior2));
            }
        }

        public ScaledParameterAdapter<Cureos.Measures.Quantities.Temperature> PanelTemperature
        {
            get { return panelTemperature; }
            set
            {
                panelTemperature = value;
                RaisePropertyChanged(nameof(PanelTemperature));
            }
        }

        /// <summary>
        /// HeatSink1, HeatSink2, Interior1, Interior2, PanelTemperature and Radiation are created only in
        /// ReadFillSpecific and are null before it runs.
        /// </summary>
        public override void RefreshSystemOfUnits()
        {
            // One unit-system key selects both the temperature unit for the five temperature
            // adapters and the radiation unit.
            var temperatureUnit = MeasurementUnitsManager.UnitSystems[Properties.Settings.Default.SystemOfUnits].TemperatureUnit;
            HeatSink1.ScalingUnit = temperatureUnit;
            HeatSink2.ScalingUnit = temperatureUnit;
            Interior1.ScalingUnit = temperatureUnit;
            Interior2.ScalingUnit = temperatureUnit;
            PanelTemperature.ScalingUnit = temperatureUnit;
            Radiation.ScalingUnit = MeasurementUnitsManager.UnitSystems[Properties.Settings.Default.SystemOfUnits].RadiationUnit;
        }

        public override void UpdateLanguageSettings()
        {
            base.UpdateLanguageSettings();
            Name = InverterConfig.Resources.MainWindow.ActualInverterValuesEnumSensors;
        }

        /// <summary>
        /// Creates fresh adapters on every call and replaces the previous ones through the
        /// notifying setters, so each read uses adapters built in the unit system configured at
        /// that moment. The order of the adds sets the order in ControlsList.
        /// </summary>
        protected override void ReadFillSpecific()
        {
            // The heat sinks use indexes 0 and 3 and the interiors use indexes 1 and 2 of the same
            // parameter id.
            HeatSink1 = ParameterAdapterFactory.GetTemperatureParameterAdapter(92, 0, Properties.Settings.Default.SystemOfUnits);
            ControlsList.Add(HeatSink1);

            HeatSink2 = ParameterAdapterFactory.GetTemperatureParameterAdapter(92, 3, Properties.Settings.Default.SystemOfUnits);
            ControlsList.Add(HeatSink2);

            Interior1 = ParameterAdapterFactory.GetTemperatureParameterAdapter(92, 1, Properties.Settings.Default.SystemOfUnits);
            ControlsList.Add(Interior1);

            Interior2 = ParameterAdapterFactory.GetTemperatureParameterAdapter(92, 2, Properties.Settings.Default.SystemOfUnits);
            ControlsList.Add(Interior2);

            PanelTemperature = ParameterAdapterFactory.GetTemperatureParameterAdapter(1193, 0, Properties.Settings.Default.SystemOfUnits);
            ControlsList.Add(PanelTemperature);

            Radiation = ParameterAdapterFactory.GetRadiationParameterAdapter(
                1191,
                0,
                Properties.Settings.Default.SystemOfUnits);
            Radiation.NullValue = NoSensorAttachedValue;
            Radiation.AllowVisibleNullValue = false;
            ControlsList.Add(Radiation);
        }

        /// <summary>
        /// The two widths are computed independently; the first returns early without touching
        /// ColumnMinWidth if its adapters are not yet created.
        /// </summary>
        protected override void InitializeColumnWidth()
        {
            InitializeColumnWidth1();
            InitializeColumnWidth2();
        }

        private void InitializeColumnWidth1()
        {
            // Interior1 and Interior2 are not part of this check because they only feed
            // InitializeColumnWidth2.
            if (HeatSink1 == null || HeatSink2 == null || Radiation == null || PanelTemperature == null )
            {
                return;
            }

            const int textPaddingOffset = 17;
            var type = GlobalConstants.DefaultTypeFace;
            // Radiation and the temperatures share one column, so the largest of the four scaled
            // values decides the width. For example, 45.26, 38.0, 812.4 and 30.1 give "812.4" with
            // N1.
            var maxValue = new[]
                         {
                             HeatSink1.ScaledValue, 
                             HeatSink2.ScaledValue, 
                             Radiation.ScaledValue,
                             PanelTemperature.ScaledValue
                         }.Max().ToString("N1");
            
            var formattedText = new FormattedText(maxValue, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, type, 11 , Brushes.Black);
            var textWidth = formattedText.Width;

            // Convert.ToInt32 rounds the measured text width to the nearest integer before the
            // 17-unit padding is added, so 31.7 becomes 32 and the column becomes 49.
            ColumnMinWidth = Convert.ToInt32(textWidth) + textPaddingOffset;
        }

        /// <summary>
        /// Expects ReadFillSpecific to have created Interior1 and Interior2, whose ScaledValue it
        /// reads directly.
        /// </summary>
        private void InitializeColumnWidth2()
        {
            const int textPaddingOffset = 17;
            var type = GlobalConstants.DefaultTypeFace;
            // Example: interior readings 41.27 and 39.8 give a maximum of 41.27, formatted with N1
            // as "41.3" under an English culture.
            var maxValue = new[]
                               {
                                   Interior1.ScaledValue, 
                                   Interior2.ScaledValue,
                               }.Max().ToString("N1");

            var formattedText = new FormattedText(maxValue, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, type, 11, Brushes.Black);
            var textWidth = formattedText.Width;
            InteriorColumnMinWidth = Convert.ToInt32(textWidth) + textPaddingOffset;
        }

        /// <summary>
        /// Marks the data as stale on selection; ReadFinalize sets the flag back to true after a
        /// read.
        /// </summary>
        public override void OnSelection()
        {
            IsDataUptodate = false;
        }

        protected override void ReadFinalize()
        {
            base.ReadFinalize();

            IsDataUptodate = true;
        }
    }
}
