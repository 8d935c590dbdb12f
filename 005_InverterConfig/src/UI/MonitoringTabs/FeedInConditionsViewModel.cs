/*
 * Backs the feed-in conditions tab, which holds voltage, frequency and connection-time limits for
 * normal connection and for reconnection after a grid fault. ReadFill creates ten parameter
 * adapters and adds them to ControlsList. UpdateLanguageSettings later walks that same list and
 * cycles each adapter's value. Every property raises a change notification, so the view picks up
 * the new adapter objects each time ReadFill replaces them.
 */
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.DeviceCapabilities;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.UI.MonitoringTabs;
using System;
using System.Collections.Generic;
using MPs = InverterConfig.Resources.MainWindow;

namespace InverterConfig.UI.MonitoringTabs
{
    public class FeedInConditionsViewModel : MonitoringTabBase
    {
        private SavingParameterAdapter maximumFrequency;
        private SavingParameterAdapter maximumVoltage;
        private SavingParameterAdapter minimumFrequency;
        private SavingParameterAdapter minimumVoltage;
        private SavingParameterAdapter connectionTime;
        private SavingParameterAdapter connectionTimeAfterGridFault;
        private SavingParameterAdapter minimumVoltageAfterGridFault;
        private SavingParameterAdapter maximumVoltageAfterGridFault;
        private SavingParameterAdapter minimumFrequencyAfterGridFault;
        private SavingParameterAdapter maximumFrequencyAfterGridFault;

        public FeedInConditionsViewModel(Connection connection, PasswordService passwordService)
            : base(connection, passwordService)
        {

        }

        /// <summary>
        /// Each setter stores the adapter and raises a notification under the property's own name,
        /// so a binding moves to the new adapter when ReadFill assigns one.
        /// </summary>
        public SavingParameterAdapter MaximumFrequency
        {
            get { return maximumFrequency; }
            set { maximumFrequency = value; RaisePropertyChanged("MaximumFrequency"); }
        }

        public SavingParameterAdapter MaximumVoltage
        {
            get { return maximumVoltage; }
            set { maximumVoltage = value; RaisePropertyChanged("MaximumVoltage"); }
        }

        //after fault
        public SavingParameterAdapter MinimumVoltageAfterGridFault
        {
            get { return minimumVoltageAfterGridFault; }
            set { minimumVoltageAfterGridFault = value; RaisePropertyChanged("MinimumVoltageAfterGridFault"); }
        }

        public SavingParameterAdapter MaximumVoltageAfterGridFault
        {
            get { return maximumVoltageAfterGridFault; }
            set { maximumVoltageAfterGridFault = value; RaisePropertyChanged("MaximumVoltageAfterGridFault"); }
        }

        public SavingParameterAdapter MinimumFrequency
        {
            get { return minimumFrequency; }
            set { minimumFrequency = value; RaisePropertyChanged("MinimumFrequency"); }
        }

        public SavingParameterAdapter MinimumFrequencyAfterGridFault
        {
            get { return minimumFrequencyAfterGridFault; }
            set { minimumFrequencyAfterGridFault = value; RaisePropertyChanged("MinimumFrequencyAfterGridFault"); }
        }

        public SavingParameterAdapter MaximumFrequencyAfterGridFault
        {
            get { return maximumFrequencyAfterGridFault; }
            set { maximumFrequencyAfterGridFault = value; RaisePropertyChanged("MaximumFrequencyAfterGridFault"); }
        }

        public SavingParameterAdapter MinimumVoltage
        {
            get { return minimumVoltage; }
            set { minimumVoltage = value; RaisePropertyChanged("MinimumVoltage"); }
        }

        public SavingParameterAdapter ConnectionTime
        {
            get { return connectionTime; }
            set { connectionTime = value; RaisePropertyChanged("ConnectionTime"); }
        }

        public SavingParameterAdapter ConnectionTimeAfterGridFault
        {
            get { return connectionTimeAfterGridFault; }
            set { connectionTimeAfterGridFault = value; RaisePropertyChanged("ConnectionTimeAfterGridFault"); }
        }

        public override GridOptions TabKey
        {
            get { return GridOptions.Connect; }
        }

        public override void UpdateLanguageSettings()
        {
            // The base call runs first, then the tab title is set, then the value cycle runs over
            // every adapter the list holds at that moment. After ReadFill, that includes the ten
            // added here.
            base.UpdateLanguageSettings();

            TabName = MPs.ConnectText;

            foreach (IParameterAdapter parameterAdapter in ControlsList)
            {
                // Assigning a temporary value and then restoring the saved one leaves each value
                // unchanged, but makes its setter run twice.
                double prevValue = parameterAdapter.ControlValue;
                parameterAdapter.ControlValue = Math.PI;
                parameterAdapter.ControlValue = prevValue;
            }
        }

        protected override void ReadFill()
        {
            // Adapters are grouped by first argument: one for voltages, one for frequencies and
            // one for connection times. The index picks the slot, so voltage index 0 is the normal
            // minimum and index 3 is the maximum after a grid fault.
            MinimumVoltage = new MinimumVoltageParameterAdapter(1502, 0);
            MaximumVoltage = new MaximumVoltageParameterAdapter(1502, 1);

            MinimumVoltageAfterGridFault = new MinimumVoltageParameterAdapter(1502, 2);
            MaximumVoltageAfterGridFault = new MaximumVoltageParameterAdapter(1502, 3);

            MinimumFrequency = new MinimumFrequencyParameterAdapter(1503, 0);
            MaximumFrequency = new MaximumFrequencyParameterAdapter(1503, 1);

            MinimumFrequencyAfterGridFault = new MinimumFrequencyParameterAdapter(1503, 2);
            MaximumFrequencyAfterGridFault = new MaximumFrequencyParameterAdapter(1503, 3);

            // The two connection times share one first argument: index 0 for normal connection and
            // index 1 for after a grid fault.
            ConnectionTime = new ConnectionTimeParameterAdapter(1501, 0);
            ConnectionTimeAfterGridFault = new ConnectionTimeParameterAdapter(1501, 1);

            // The properties are assigned before AddRange, so the list receives the new objects.
            // The list order (voltages, then frequencies, then times) is the order in which
            // UpdateLanguageSettings visits them.
            ControlsList.AddRange(new List<SavingParameterAdapter>()
            {
                MinimumVoltage,
                MaximumVoltage,
                MinimumVoltageAfterGridFault,
                MaximumVoltageAfterGridFault,
                MinimumFrequency,
                MaximumFrequency,
                MinimumFrequencyAfterGridFault,
                MaximumFrequencyAfterGridFault,
                ConnectionTime,
                ConnectionTimeAfterGridFault
            });
        }
    }
}
