/*
 * Shows a reactive power setpoint that is refreshed from the inverter once a second while this
 * mode is selected. The constructor starts a thread-pool timer at once. On each tick, if
 * SetIsSelected has marked the mode selected, the timer starts a BackgroundWorker. The worker
 * reads parameter 1159 through a new ParameterService and stores it in the setpoint adapter, and
 * on completion raises a property change for ReactivePowerSetpoint. ReadFill and ReadInitialize
 * run their base logic only on the first read, so repeated GetControlsList calls do not redo it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Galaxy.Services.Parameters;
using Galaxy.WPF;
using InverterConfig.Core;
using InverterConfig.Core.Enums;
using InverterConfig.Core.Extensions;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Resources;

namespace InverterConfig.UI.ReactivePower.OperatingModes
{
    public class QUnsavedViewModel : OperatingModeViewModelBase
    {
        #region Parameters
        public IntParameterAdapter ReactivePowerSetpoint
        {
            get { return reactivePowerSetpoint; }
            set
            {
                reactivePowerSetpoint = value;
                RaisePropertyChanged("ReactivePowerSetpoint");
            }
        }
        /// <summary>
        /// Parameter number 1159 here must match the number read in ReadData.
        /// </summary>
        IntParameterAdapter reactivePowerSetpoint = new IntParameterAdapter(1159);
        
        #endregion
        Timer timerTriggerDataRead;
        BackgroundWorker dataReader;
        protected bool readFillExecuted = false; // Indicates if ReadFill method has been already executed

        public QUnsavedViewModel(Core.Connection connection)
            : base(connection)
        {
            OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_QUnsaved;
            OperatingModeValue = ReactivePowerMode.QUnsaved;

            initTimer();
            initBackgroundWorkerDataReader();
        }

        public void initBackgroundWorkerDataReader()
        {
            this.dataReader = new BackgroundWorker()
            {
                WorkerSupportsCancellation = true
            };

            this.dataReader.DoWork += new DoWorkEventHandler(ReadData);

            this.dataReader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(UpdateUIParameters);
        }

        public void initTimer()
        {
            int intervalTime = 1000;
            // A due time of 0 starts ticking as soon as the view model is built, then every 1000
            // ms on a thread-pool thread, whether or not the mode is selected.
            this.timerTriggerDataRead = new Timer(new TimerCallback(timerTriggered), null, 0, intervalTime);
        }


        private void timerTriggered(object state)
        {
            try
            {
                if (IsSelected)
                {
                    // If the previous read is still running, RunWorkerAsync throws
                    // InvalidOperationException; the catch logs it and that tick is skipped.
                    this.dataReader.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.Error("timerTriggered: "+ ex.ToString());
            }
        }

        private void ReadData(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; a missing connection or connect handler ends the read
            // without touching the adapter.
            if (this.Connection == null || this.Connection.ConnectHandler == null || e.Cancel)
            {
                Log.Error("ReadData: Connection==null");
                return;
            }

            ParameterService parameterService = new ParameterService() { Inverter = this.Connection.Inverter, CheckConnectHandlerWhenReading=true };
            ReactivePowerSetpoint.ControlValue = parameterService.ReadInverterParameter(1159);
        }

        void UpdateUIParameters(object sender, RunWorkerCompletedEventArgs e)
        {
            // Raised after every completed run, including one that returned early, so bindings
            // re-read the adapter.
            RaisePropertyChanged("ReactivePowerSetpoint");
        }

        /// <summary>
        /// Update language settings (changed language not via Options). Called from Settings.
        /// </summary>
        public override void UpdateLanguageSettings()
        {
            base.UpdateLanguageSettings();
            OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_QUnsaved;
        }

        /// <summary>
        /// Fills control lists with the right parameters.
        /// </summary>
        protected override void ReadFill()
        {
            // GetControlsList calls ReadFill every time; after the first call the existing list is
            // returned without refilling.
            if (readFillExecuted) { return;}

            base.ReadFill();
            readFillExecuted = true;
        }

        protected override void ReadInitialize()
        {
            // Skipped once ReadFill has run at least once, so later reads keep the state from the
            // first one.
            if (readFillExecuted) { return; }

            base.ReadInitialize();
        }

        protected override void ReadLoad()
        {
            base.ReadLoad();
        }        
    }
}
