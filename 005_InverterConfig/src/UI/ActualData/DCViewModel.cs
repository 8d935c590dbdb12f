/*
 * Shows the DC group: DC voltage and current, plus negative and positive isolation resistance,
 * whose adapters depend on the compatibility number. SetCompatibilityNumber creates the two
 * resistance adapters and clears readFillExecuted, so the next ReadFill rebuilds ControlsList with
 * them included. After each read, ReadFinalize turns both resistance values into a scaled number
 * and an SI prefix plus "Ω", for a widget whose unit varies. Both resistance adapters stay null
 * until SetCompatibilityNumber has run.
 */
using ComDLL.Device.DeviceParameters;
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
using Galaxy.Constants;

namespace InverterConfig.UI.ActualData
{
    public class DCViewModel : ActualDataViewModelBase
    {
        /// <summary>
        /// The range 0 to 255 keeps this group visible for every compatibility number.
        /// </summary>
        public DCViewModel(Connection connection) : base(connection, 0, 255)
        {
            this.DCVoltage.FormatString = "F0";

            Name = InverterConfig.Resources.MainWindow.ActualInverterValuesEnumDC;
        }
        
        /// <summary>
        /// Both DC adapters are typed as ReadingParameterAdapter; DCVoltage is formatted with no
        /// decimals in the constructor.
        /// </summary>
        public ReadingParameterAdapter DCVoltage { get; } = new DCVoltageParameterAdapter(1104);

        public ReadingParameterAdapter DCCurrent { get; } = new ActualCurrentParameterAdapter(1105);

        private int columnMinWidth;
        public int ColumnMinWidth
        {
            get
            {
                return this.columnMinWidth;
            }
            set
            {
                this.columnMinWidth = value;
                this.RaisePropertyChanged("ColumnMinWidth");
            }
        }

        /// <summary>
        /// The value -1 means no compatibility number has arrived yet. Any byte replaces it, so
        /// after the first SetCompatibilityNumber call the resistance readings are always listed.
        /// </summary>
        private int refusetCompatibilityNumber = -1;
        
        /// <summary>
        /// Negative Isolation Resistance
        /// </summary>
        public ReadingParameterAdapter MeasuredIsolationResistanceNegative { get; set; }

        /// <summary>
        /// Positive Isolation Resistance
        /// </summary>
        public ReadingParameterAdapter MeasuredIsolationResistancePositive { get; set; }

        /// <summary>
        /// ReadFinalize writes these backing fields directly as out arguments, bypassing the
        /// setters, so it raises the four changes itself.
        /// </summary>
        private string resiNeg = "";
        /// <summary>
        /// Used for consistent formatting of insulation resistance in actual 
        /// data widget, where the unit can vary
        /// </summary>
        public string ResiNeg
        {
            get
            {
                return resiNeg;
            }
            set
            {
                resiNeg = value;
                RaisePropertyChanged("ResiNeg");
            }
        }

        private string resiPos = "";
        /// <summary>
        /// Used for consistent formatting of insulation resistance in actual 
        /// data widget, where the unit can vary
        /// </summary>
        public string ResiPos
        {
            get
            {
                return resiPos;
            }
            set
            {
                resiPos = value;
                RaisePropertyChanged("ResiPos");
            }
        }

        private string unitPos = "";
        /// <summary>
        /// Used for consistent formatting of insulation resistance in actual 
        /// data widget, where the unit can vary
        /// </summary>
        public string UnitPos
        {
            get
            {
                return unitPos;
            }
            set
            {
                unitPos = value;
                RaisePropertyChanged("UnitPos");
            }
        }

        private string unitNeg = "";
        /// <summary>
        /// Used for consistent formatting of insulation resistance in actual 
        /// data widget, where the unit can vary
        /// </summary>
        public string UnitNeg
        {
            get
            {
                return unitNeg;
            }
            set
            {
                unitNeg = value;
                RaisePropertyChanged("UnitNeg");
            }
        }


        public override void UpdateLanguageSettings()
        {
            base.UpdateLanguageSettings();
            Name = InverterConfig.Resources.MainWindow.ActualInverterValuesEnumDC;
            if (this.ControlsList != null)
                this.ControlsList.ChangeLanguage(this.CultureLanguage);
        }

        protected override void ReadFillSpecific()
        {
            //clear all items in the readings
            ControlsList.Clear();
            //add the non-dependant readings 
            ControlsList.Add(DCVoltage);
            ControlsList.Add(DCCurrent);
            //only show the isolation resistance when it is supported
            if (-1 != refusetCompatibilityNumber)
            {
                ControlsList.Add(MeasuredIsolationResistanceNegative);
                ControlsList.Add(MeasuredIsolationResistancePositive);
            }
        }

        public override void SetCompatibilityNumber(byte inCompatibilityNumber)
        {
            // Numbers 0 and 1 use integer parameter 112, index 0 negative and 1 positive. Numbers
            // 2 and above use float parameter 965 with the indices swapped: 1 negative, 0
            // positive. Every byte value falls into exactly one branch.
            refusetCompatibilityNumber = inCompatibilityNumber;
            if (refusetCompatibilityNumber == 0 || 1 == refusetCompatibilityNumber)
            {
                MeasuredIsolationResistanceNegative = new UintParameterAdapter(112, 0);
                MeasuredIsolationResistancePositive = new UintParameterAdapter(112, 1);
            }
            if (2 <= refusetCompatibilityNumber)
            {
                MeasuredIsolationResistanceNegative = new FloatParameterAdapter(965, 1);
                MeasuredIsolationResistancePositive = new FloatParameterAdapter(965, 0);
            }
            // New adapter instances exist now, so the control list must be rebuilt on the next
            // ReadFill to include them instead of stale ones.
            this.readFillExecuted = false;
        }

        /// <summary>
        /// One width serves all four readings and is the largest value formatted "N0", measured and
        /// padded by 17 as in the AC group. It reads both resistance adapters, so it depends on
        /// SetCompatibilityNumber having run.
        /// </summary>
        protected override void InitializeColumnWidth()
        {
            Log.Debug("InitializeColumnWidth ActualDCViewModel entered");
            double[] array = new double[]
            {
                DCCurrent.ControlValue,
                DCVoltage.ControlValue,
                MeasuredIsolationResistanceNegative.ControlValue,
                MeasuredIsolationResistancePositive.ControlValue
            };
            string s = array.Max().ToString("N0");
            FormattedText formattedText = new FormattedText(
                s, CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, GlobalConstants.DefaultTypeFace, 11.0,
                System.Windows.Media.Brushes.Black);
            double num = formattedText.Width;
            this.ColumnMinWidth = Convert.ToInt32(num) + 17;
            Log.Debug("InitializeColumnWidth ActualDCViewModel exited");

        }

        /// <summary>
        /// Returns false if the connection, inverter, parameter set or list is missing; otherwise
        /// it reports whether the list has a key for the id.
        /// </summary>
        private bool doesParameterExist(ushort parameterId)
        {
            if (Connection == null || Connection.Inverter == null || Connection.Inverter.Parameters == null || Connection.Inverter.Parameters.ParametersList == null)
            {
                return false;
            }

            return Connection.Inverter.Parameters.ParametersList.ContainsKey(parameterId);
        }

        protected override void ReadLoad()
        {
            base.ReadLoad();
        }

        public override void OnSelection()
        {
            IsDataUptodate = false;
        }

        protected override void ReadFinalize()
        {
            // The raw values are read as dynamic from SimpleParameterValue and converted to
            // double, so both the integer and the float adapters feed the same formatting.
            dynamic res = ((SimpleParameterValue)MeasuredIsolationResistanceNegative.Parameter).Value;
            dynamic ures = ((SimpleParameterValue)MeasuredIsolationResistancePositive.Parameter).Value;
            //unpack the reading used by the BW

            parseLargeNumberWithUnit((double)res, out resiNeg, out unitNeg);
            // The prefix chosen by the parser comes first, so "k" becomes "kΩ" and no prefix
            // leaves just "Ω".
            unitNeg += "Ω";

            parseLargeNumberWithUnit((double)ures, out resiPos, out unitPos);
            unitPos += "Ω";

            RaisePropertyChanged("ResiNeg");
            RaisePropertyChanged("ResiPos");
            RaisePropertyChanged("UnitNeg");
            RaisePropertyChanged("UnitPos");

            base.ReadFinalize();
            // The flag is set after base.ReadFinalize, which ends the retry loop in
            // ActualInverterDataViewModel.ReadParametersUntilUptodate.
            IsDataUptodate = true;
        }

        /// <summary>
        /// Takes the absolute value and divides by 1000 while the value is above 1000, at most six
        /// times, counting the divisions in i. For example, 2,500,000 becomes 2500 (i=1) and then
        /// 2.5 (i=2), giving "2.5" and "M". Exactly 1000 stays "1000" with no prefix, because the
        /// test is strictly greater.
        /// </summary>
        private void parseLargeNumberWithUnit(double inValue, out string outValue, out string outUnit)
        {
            inValue = Math.Abs(inValue);
            int i = 0;
            for (i = 0; i < 6; i++)
            {
                if (inValue > 1000)
                {
                    inValue /= 1000;
                }
                else
                {
                    break;
                }
            }
            // ToString uses the current culture and full precision, so a result such as 1.23456
            // keeps all its digits.
            outValue = inValue.ToString();
            switch (i)
            {
                case 0:
                    //no unit needed
                    outUnit = "";
                    break;
                case 1:
                    outUnit = "k";
                    break;
                case 2:
                    outUnit = "M";
                    break;
                case 3:
                    outUnit = "G";
                    break;
                case 4:
                    outUnit = "T";
                    break;
                case 5:
                    outUnit = "P";
                    break;
                case 6:
                    outUnit = "E";
                    break;
                default:
                    //no unit
                    outUnit = "";
                    break;

            }
        }
    }
}
