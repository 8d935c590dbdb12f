/*
 * Edits a stored reactive power value that can be entered either as a percentage of the inverter's
 * rated power or as an absolute amount, and keeps the two in step. ReadFill registers only the
 * relative adapter. ReadFinalize then reads the rated power, creates the absolute adapter from it,
 * derives the absolute value from the relative one, and wires both adapters to one change handler.
 * The handler converts in whichever direction the edited adapter requires. It unhooks the absolute
 * adapter while writing to it so that the conversion does not bounce back.
 */
using System;
using System.ComponentModel;
using Galaxy.WPF;
using InverterConfig.Core;
using InverterConfig.Core.Extensions;
using InverterConfig.Core.ParameterAdapters;

namespace InverterConfig.UI.ReactivePower.OperatingModes
{
    public class QSavedViewModel : OperatingModeViewModelBase
    {
        /// <summary>
        /// Rated power rounded to two decimals, used as the scale factor in both conversions.
        /// </summary>
        double ratedPowerDoubleValue;
        SavingParameterAdapter qSavedAbsolute;
        SavingParameterAdapter qSavedRelative;
        string ratedPower;

        #region Properties
        public SavingParameterAdapter QSavedAbsolute
        {
            get { return qSavedAbsolute; }
            set
            {
                qSavedAbsolute = value;
                RaisePropertyChanged("QSavedAbsolute");
            }
        }

        public SavingParameterAdapter QSavedRelative
        {
            get { return qSavedRelative; }
            set
            {
                qSavedRelative = value;
                RaisePropertyChanged("QSavedRelative");
            }
        }

        public string RatedPower
        {
            get { return ratedPower; }
            set
            {
                ratedPower = value;
                RaisePropertyChanged("RatedPower");
            }
        }
        #endregion

        public QSavedViewModel(Core.Connection connection)
            : base(connection)
        {
            OperatingModeValue = Core.Enums.ReactivePowerMode.QSaved;
            OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_QSaved;
        }

        #region Read
        protected override void ReadFill()
        {
            // Only the relative adapter is added to ControlsList; the absolute adapter is created
            // and computed later in ReadFinalize.
            QSavedRelative = new IntParameterAdapter(1158);
            ControlsList.Add(QSavedRelative);
        }

        protected override void ReadFinalize()
        {
            //Rated power
            ratedPowerDoubleValue = Math.Round(Connection.Inverter.ReadRatedPower(), 2);
            // The "N2" format shows the already rounded value with two decimals and group
            // separators.
            RatedPower = ratedPowerDoubleValue.ToString("N2");
            //Values
            QSavedAbsolute = new KiloVoltAmperParameterAdapter(ratedPowerDoubleValue);
            QSavedAbsolute.PropertyChanged += QSavedRelativePropertyChanged;
            CalculateQSavedAbsoluteValue();
            QSavedRelative.PropertyChanged += QSavedRelativePropertyChanged;
        }

        /// <summary>
        /// Both adapters share this handler, and the sender decides the direction. For example, a
        /// rated power of 10.00 and an absolute value of 2.5 give a relative value of 2.5 / 10 *
        /// 100 = 25.
        /// </summary>
        void QSavedRelativePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ControlValue")
            {
                if (sender == QSavedAbsolute)
                {
                    CalculateQSavedRelativeValue();
                }
                else
                {
                    // Unhooked while the absolute value is written, so that write is not converted
                    // back into the relative adapter the user just edited.
                    QSavedAbsolute.PropertyChanged -= QSavedRelativePropertyChanged;
                    CalculateQSavedAbsoluteValue();
                    QSavedAbsolute.PropertyChanged += QSavedRelativePropertyChanged;
                }
            }
        }

        private void CalculateQSavedAbsoluteValue()
        {
            // The relative value is a percentage, so it is divided by 100 before being scaled by
            // rated power.
            QSavedAbsolute.ControlValue = ratedPowerDoubleValue * (QSavedRelative.ControlValue / 100);
        }

        private void CalculateQSavedRelativeValue()
        {
            QSavedRelative.ControlValue = QSavedAbsolute.ControlValue / ratedPowerDoubleValue * 100;
        }
        #endregion

        /// <summary>
        /// Update language settings (changed language not via Options). Called from Settings.
        /// </summary>
        public override void UpdateLanguageSettings()
        {
            base.UpdateLanguageSettings();
            OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_QSaved;
        }
    }
}
