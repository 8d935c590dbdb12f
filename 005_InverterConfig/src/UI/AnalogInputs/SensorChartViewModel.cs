using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;
using DevExpress.Xpf.Charts;
using Galaxy.Services.Parameters;
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.AnalogInputs;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Properties;
using InverterConfig.Resources;
using ComDLL;

namespace InverterConfig.UI.AnalogInputs
{
    public class SensorChartViewModel : SavingViewModel
    {
        private SavingParameterAdapter minValue;
        private SavingParameterAdapter maxValue;
        private string measurementUnit;
        private ObservableCollection<SeriesPoint> chartPoints;
        private SeriesPoint hoveredPoint;
        private List<SensorSubType> sensorSubTypes;

        public SensorChartViewModel(Connection connection, PasswordService passwordService) : base(connection, passwordService)
        {
        }

        public byte ChartSensorIndex { get; set; }

        public XmlLanguage Language => XmlLanguage.GetLanguage(CultureLanguage.IetfLanguageTag);

        public SavingParameterAdapter MinValue
        {
            get => minValue;
            set
            {
                minValue = value;
                RaisePropertyChanged("MinValue");
            }
        }

        public SavingParameterAdapter MaxValue
        {
            get => maxValue;
            set
            {
                maxValue = value;
                RaisePropertyChanged("MaxValue");
            }
        }

        public string MeasurementUnit
        {
            get => measurementUnit;
            set
            {
                measurementUnit = value;
                RaisePropertyChanged("MeasurementUnit");
            }
        }

        public ObservableCollection<SeriesPoint> ChartPoints
        {
            get => chartPoints;
            set
            {
                chartPoints = value;
                RaisePropertyChanged("ChartPoints");
            }
        }

        public SeriesPoint HoveredPoint
        {
            get => hoveredPoint;
            set
            {
                hoveredPoint = value;
                RaisePropertyChanged("HoveredPoint");
            }
        }

        public List<SensorSubType> SensorSubTypes
        {
            get => sensorSubTypes;
            set
            {
                sensorSubTypes = value;
                RaisePropertyChanged("SensorSubTypes");
            }
        }

        public SensorType SensorType { get; set; }

        public AnalogInputType AnalogInputType { get; set; }

        public void DrawChart()
        {
            double minValue = 0;
            double maxValue = 0;

            switch (MeasurementUnit)
            {
                case "°C":
                    minValue = (MinValue as ScaledParameterAdapter<Cureos.Measures.Quantities.Temperature>).ScaledValue;
                    maxValue = (MaxValue as ScaledParameterAdapter<Cureos.Measures.Quantities.Temperature>).ScaledValue;
                    break;
                case "W/m²":
                    minValue = (MinValue as ScaledParameterAdapter<Cureos.Measures.Quantities.HeatFluxDensity>).ScaledValue;
                    maxValue = (MaxValue as ScaledParameterAdapter<Cureos.Measures.Quantities.HeatFluxDensity>).ScaledValue;
                    break;
                default:
                    return;
            }

            var pointMin = new SeriesPoint(0, minValue);
            var pointMax = new SeriesPoint(10, maxValue);
            var chartPointsList = GetIntermediaryPoints(pointMin, pointMax);

            ChartPoints = new ObservableCollection<SeriesPoint>();

            foreach (var point in chartPointsList)
                Application.Current.Dispatcher.Invoke(() => ChartPoints.Add(point));
        }

        private static List<SeriesPoint> GetIntermediaryPoints(SeriesPoint startPoint, SeriesPoint endPoint)
        {
            var points = new List<SeriesPoint>();
            var i1 = int.Parse(startPoint.Argument);
            var d1 = startPoint.Value;
            var i2 = int.Parse(endPoint.Argument);
            var d2 = endPoint.Value;
            points.Add(startPoint);

            for (var i = i1 + 1; i < i2; i++)
            {
                var d = (i - i1) / (double) (i2 - i1) * (d2 - d1) + d1;
                points.Add(new SeriesPoint(i, d));
            }

            points.Add(endPoint);

            return points;
        }

        protected override void ReadFill()
        {
            SensorSubTypes = AvailableSensors.SubTypes.GetSubTypes(SensorType);

            foreach (var s in SensorSubTypes)
                s.PropertyChanged += SensorSubType_PropertyChanged;

            switch (MeasurementUnit)
            {
                case "°C":
                    MinValue = ParameterAdapterFactory.GetTemperatureParameterAdapter(1192, ChartSensorIndex, Settings.Default.SystemOfUnits);
                    MaxValue = ParameterAdapterFactory.GetTemperatureParameterAdapter(1194, ChartSensorIndex, Settings.Default.SystemOfUnits);
                    break;
                case "W/m²":
                    MinValue = ParameterAdapterFactory.GetRadiationSensorParameterAdapter(1192, ChartSensorIndex, Settings.Default.SystemOfUnits);
                    MaxValue = ParameterAdapterFactory.GetRadiationSensorParameterAdapter(1194, ChartSensorIndex, Settings.Default.SystemOfUnits);
                    break;
                default:
                    return;
            }

            ControlsList.AddRange(new List<SavingParameterAdapter> {MinValue, MaxValue});
        }

        public override void Cleanup()
        {
            base.Cleanup();

            if (SensorSubTypes == null)
                return;

            foreach (var s in SensorSubTypes)
                s.PropertyChanged -= SensorSubType_PropertyChanged;
        }

        private void SensorSubType_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IsChecked")
                return;

            var sensorSubType = (SensorSubType) sender;
            if (!sensorSubType.IsChecked)
                return;

            try
            {
                var parameterService = new ParameterService
                {
                    Inverter = Connection.Inverter,
                    CheckConnectHandlerWhenReading = true
                };

                switch (SensorType)
                {
                    case SensorType.Temperature:
                        parameterService.WriteParameterValue(1190, (ushort) AnalogInputType, 0);
                        break;
                    case SensorType.Radiation:
                        parameterService.WriteParameterValue(1190, (ushort) AnalogInputType, 1);
                        break;
                    default:
                        return;
                }

                if (MinValue.ControlValue == sensorSubType.MinValue && MaxValue.ControlValue == sensorSubType.MaxValue)
                    return;

                MinValue.ControlValue = sensorSubType.MinValue;
                MaxValue.ControlValue = sensorSubType.MaxValue;

                OnSaveView(null, false);
            }
            catch (Exception ex)
            {
                Log.Error($"Error when trying to save sensor's presetting {ex}");
            }
        }
    }
}
