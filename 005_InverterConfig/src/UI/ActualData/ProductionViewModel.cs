/*
 * Shows the inverter's production counters: daily energy, daily sun energy, total energy and
 * operating hours. The four adapters are created with the view model and added to ControlsList in
 * ReadFillSpecific. Daily sun energy is scaled into the unit of the configured unit system, and
 * RefreshSystemOfUnits reapplies that unit after a settings change. InitializeColumnWidth sizes
 * the value column from the largest current value.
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
using InverterConfig.Resources;


namespace InverterConfig.UI.ActualData
{
    public class ProductionViewModel : ActualDataViewModelBase
    {
        /// <summary>
        /// Value assigned as DailySunEnergy's NullValue in ReadFillSpecific, paired there with
        /// AllowVisibleNullValue set to false.
        /// </summary>
        private const double NoSunEnergySensorAttachedValue = 0d;
        
        public EnergyParameterAdapter DailyEnergy { get; } = new EnergyParameterAdapter(
            1150, 
            0);

        /// <summary>
        /// Its unit is taken from the settings at construction; later changes reach it only through
        /// RefreshSystemOfUnits.
        /// </summary>
        public SunEnergyParameterAdapter DailySunEnergy { get; }
            = new SunEnergyParameterAdapter(
                1156,
                MeasurementUnitsManager.UnitSystems[Properties.Settings.Default.SystemOfUnits].DailySunEnergyUnit);

        public TimeHoursParameterAdapter OperatingHours { get; } = new TimeHoursParameterAdapter(
            1152, 
            0);

        public EnergyParameterAdapter TotalEnergy { get; }  = new EnergyParameterAdapter(
            1151);

        private int columnMinWidth;

        public ProductionViewModel(Connection connection)
            : base(connection, 0, 255)
        {
            Name = InverterConfig.Resources.MainWindow.ActualInverterValuesEnumProduction;
        }

        public int ColumnMinWidth 
        { 
            get 
            {
                return columnMinWidth; 
            }
            set
            {
                columnMinWidth = value;
                RaisePropertyChanged(nameof(ColumnMinWidth)); 
            }
        }

        public override void RefreshSystemOfUnits()
        {
            DailySunEnergy.ScalingUnit = MeasurementUnitsManager.UnitSystems[Properties.Settings.Default.SystemOfUnits].DailySunEnergyUnit;
        }

        public override void UpdateLanguageSettings()
        {
            base.UpdateLanguageSettings();
            Name = InverterConfig.Resources.MainWindow.ActualInverterValuesEnumProduction;
            if (ControlsList != null)
            {
                ControlsList.ChangeLanguage(CultureLanguage);
            }
        }

        protected override void ReadFillSpecific()
        {
            // always on display
            ControlsList.Add(DailyEnergy);

            // only display if sensor is connected, otherwise value is not valid
            DailySunEnergy.NullValue = NoSunEnergySensorAttachedValue;
            DailySunEnergy.AllowVisibleNullValue = false;
            ControlsList.Add(DailySunEnergy);

            // always on display
            ControlsList.Add(TotalEnergy);
            ControlsList.Add(OperatingHours);
        }

        /// <summary>
        /// All four adapters exist from construction, so no null check is needed here.
        /// DailySunEnergy contributes its ScaledValue, so the width follows the unit it is shown
        /// in. Example: a largest value of 12345.678 formats with N2 as "12,345.68" under an
        /// English culture before it is measured.
        /// </summary>
        protected override void InitializeColumnWidth()
        {
            const int textPaddingOffset = 17;
            var type = GlobalConstants.DefaultTypeFace;
            var maxValue = new[]
                               {
                                   DailyEnergy.ControlValue,
                                   DailySunEnergy.ScaledValue,
                                   TotalEnergy.ControlValue,
                                   OperatingHours.ControlValue
                               }.Max().ToString("N2");

            var formattedText = new FormattedText(maxValue, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, type, 11, Brushes.Black);
            var textWidth = formattedText.Width;
            // Convert.ToInt32 rounds the measured width to the nearest integer before the 17 units
            // of padding are added.
            ColumnMinWidth = Convert.ToInt32(textWidth) + textPaddingOffset;
        }

        /// <summary>
        /// Marks the data as stale on selection; ReadFinalize sets the flag to true again after a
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
