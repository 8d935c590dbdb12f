/*
 * Backs the unsaved cos phi mode. While the mode is selected, it reads the current phase-shift
 * setpoint (parameter 1167) from the inverter once a second. A thread-pool timer starts a
 * BackgroundWorker whose ReadData stores the value in CurrentPhaseShiftSetPoint.ControlValue, and
 * UpdateUIParameters runs when each read completes. ReadFill and ReadInitialize share a once-only
 * guard, so the base fill and initialization run for the first read only.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Galaxy.Services.Parameters;
using InverterConfig.Core;
using InverterConfig.Core.Enums;
using InverterConfig.Core.ParameterAdapters;
using ComDLL.Device;
using ComDLL.Device.DeviceParameters;

namespace InverterConfig.UI.ReactivePower.OperatingModes
{
    public class CosPhiUnsavedViewModel : OperatingModeViewModelBase
    {
        #region Fields

        /// <summary>
        /// Adapter for parameter 1167, sub-index 0, the same parameter number that ReadData polls.
        /// </summary>
        private ShortParameterAdapter currentPhaseShiftSetPoint = new ShortParameterAdapter(1167, 0);

        /// <summary>
        /// Held in a field so the timer stays referenced while the view model exists.
        /// </summary>
        private System.Threading.Timer timerTriggerDataRead;
        private BackgroundWorker dataReader;
        /// <summary>
        /// Becomes true after the first ReadFill and is never cleared in this class.
        /// </summary>
        protected bool readFillExecuted;

        #endregion

        #region property

        public ShortParameterAdapter CurrentPhaseShiftSetPoint
        {

            get
            {
                return currentPhaseShiftSetPoint;}
            set
            {
                currentPhaseShiftSetPoint = value;
                RaisePropertyChanged("CurrentPhaseShiftSetPoint");
            }
        } 

        #endregion

        /// <summary>
        /// Sets the mode name and mode value, then starts the one-second timer and creates the
        /// worker it triggers.
        /// </summary>
        public CosPhiUnsavedViewModel(Core.Connection connection) : base(connection)
        {
            OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_CosPhiUnsaved;
            OperatingModeValue = ReactivePowerMode.CosPhiUnSaved;

            initTimer();
            initBackgroundWorkerDataReader();
        }


        public void initBackgroundWorkerDataReader()
        {
            dataReader = new BackgroundWorker
            {
                WorkerSupportsCancellation = true
            };

            // UpdateUIParameters is called when ReadData finishes, whether it returned early,
            // completed or threw.
            dataReader.DoWork += ReadData;
            dataReader.RunWorkerCompleted += UpdateUIParameters;
        }

        /// <summary> Init the timer that triggers a background thread (every X seconds), which updates the parameters read from the inverter.
        /// </summary>
        public void initTimer()
        {
            // Polling period in milliseconds.
            int interval = 1000;
            // A due time of 0 makes the first tick fire immediately; later ticks follow every
            // second on a thread-pool thread.
            timerTriggerDataRead = new System.Threading.Timer(timerTriggered, null, 0, interval);
        }

        private void timerTriggered(Object state)
        {
            try
            {                
                // Polls only while this mode is selected. If a read is still running,
                // RunWorkerAsync throws, and that tick is logged and dropped.
                if (IsSelected)
                {
                    dataReader.RunWorkerAsync();
                }
            }
            catch (Exception e)
            {
                Log.Error("timerTriggered: " + e.ToString());
            }
        }

        /// <summary>
        /// Worker-thread body. Without a connection or connect handler it logs and leaves the
        /// adapter value as it was.
        /// </summary>
        private void ReadData(object sender, DoWorkEventArgs e)
        {
            // Check if inverter connection exists
            if (Connection == null || Connection.ConnectHandler == null || e.Cancel)
            {
                Log.Error("ReadData: Connection==null");
                return;
            }
            
            // Built anew for each read, so it uses the Connection's current inverter.
            var ps = new ParameterService
            {
                Inverter = (IDevice)Connection.Inverter,
                CheckConnectHandlerWhenReading = true
            };

            CurrentPhaseShiftSetPoint.ControlValue = ps.ReadInverterParameter(1167);
        }

        private void UpdateUIParameters(object sender, RunWorkerCompletedEventArgs e)
        {
            RaisePropertyChanged("ReactivePowerSetpoint");
        }

        /// <summary>
        /// The resource string is read again so the name follows a language change.
        /// </summary>
        public override void UpdateLanguageSettings()
        {
            base.UpdateLanguageSettings();
            OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_CosPhiUnsaved;
        }

        /// <summary>
        /// The first call runs the base fill and sets the flag; later calls return at once.
        /// </summary>
        protected override void ReadFill()
        {
            if (readFillExecuted) return;

            // Actual Inverter Parameters
            base.ReadFill();
            
            readFillExecuted = true;
        }

        /// <summary>
        /// Skipped once any fill has run.
        /// </summary>
        protected override void ReadInitialize()
        {
            if (readFillExecuted) return;

            base.ReadInitialize();
        }

        protected override void ReadLoad()
        {
            base.ReadLoad();
        }
    }
}
