/*
 * Builds the view model for the data logger's logging interval. The constructor fills a lookup
 * from each value of the LoggingIntervals enum to a text label. SetUp takes the connection and
 * password service from its arguments and then starts a parameter read. During that read, ReadFill
 * creates one adapter for parameter 451, index 0, and adds it to ControlsList.
 */
using InverterConfig.Core.ParameterAdapters;
using System.Collections.Generic;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using InverterConfig.Core.Enums;
using InverterConfig.Helpers;
using InverterConfig.Resources;
using System.Collections;
using Galaxy.Services.PasswordsV3;

namespace InverterConfig.UI.DataLogger
{
    public class DataLoggerSettingsViewModel : SavingViewModel
    {
        private UshortParameterAdapter selectedLoggingInterval;

        public DataLoggerSettingsViewModel()
        {
            LoggingIntervals = GetLoggingIntervals();
        }

        public override void SetUp(object[] args)
        {
            // SetUp expects the connection at args[0] and the password service at args[1]; because
            // of the "as" casts, an argument of the wrong type becomes null rather than throwing.
            Connection = args[0] as Core.Connection;
            passwordService = args[1] as PasswordService;
            // The read starts only after both collaborators are stored.
            ReadParameters();
        }

        public IDictionary<uint, string> LoggingIntervals { get; private set; }

        public UshortParameterAdapter SelectedLoggingInterval
        {
            get { return selectedLoggingInterval; }
            set 
            { 
                selectedLoggingInterval = value;
                RaisePropertyChanged("SelectedLoggingInterval");
            }
        }

        protected override void ReadFill()
        {
            // Assigning through the property, not the field, raises the change notice for the new
            // adapter.
            SelectedLoggingInterval = new DataLoggerUshortParameterAdapter(451, 0);
            ControlsList.Add(SelectedLoggingInterval);
        }

        private IDictionary<uint, string> GetLoggingIntervals()
        {
            IDictionary<uint, string> result = new Dictionary<uint, string>();
            foreach (uint value in Enum.GetValues(typeof (LoggingIntervals)))
            {
                // Each label is the value divided by 60 as a double: 300 gives "5" and 90 gives
                // "1.5". ToString uses the current culture's decimal separator, and Add throws if
                // two enum members share a value.
                result.Add(value, (value / 60d).ToString());
            }
            return result;
        }
    }
}
