/*
 * Backs the autoselect reactive-power operating mode. While the mode is selected, it polls the
 * inverter once a second for three live values: the current phase-shift setpoint (1167), the
 * reactive-power setpoint (1159) and the last reactive-power source (1170). A thread-pool timer
 * starts a BackgroundWorker. Its ReadData stores each value read in the matching adapter's
 * ControlValue, and UpdateUIParameters then raises change notifications so bindings re-query the
 * derived flags. The two IsLastReactivePowerSource flags compare the last source with the CosPhi
 * and ReactivePower enum values, trying the device parameter first and ControlValue second. The
 * file also defines two small argument holders for chart windows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Galaxy.Services.Parameters;
using GalaSoft.MvvmLight.Command;
using InverterConfig.Core;
using InverterConfig.Core.Enums;
using InverterConfig.Core.ParameterAdapters;
using log4net;
using ComDLL.Device;
using ComDLL.Device.DeviceParameters;

namespace InverterConfig.UI.ReactivePower.OperatingModes
{
    public class AutoselectReactivePowerViewModel : OperatingModeViewModelBase
    {
        #region Fields

        /// <summary>
        /// These adapters use the same parameter numbers that ReadData polls; the second argument
        /// is sub-index 0.
        /// </summary>
        private IntParameterAdapter reactivePowerSetpoint = new IntParameterAdapter(1159, 0);
        private UintParameterAdapter lastReactivePowerSource = new UintParameterAdapter(1170, 0);
        private ShortParameterAdapter currentPhaseShiftSetPoint = new ShortParameterAdapter(1167, 0);

        /// <summary>
        /// Kept in a field so the timer stays referenced for as long as the view model exists; it
        /// ticks on a thread-pool thread.
        /// </summary>
        private System.Threading.Timer timerTriggerDataRead;
        private BackgroundWorker dataReader;
        /// <summary>
        /// Set after the first ReadFill. From then on ReadFill and ReadInitialize return without
        /// calling the base, so the base fill and initialize steps run once per instance.
        /// </summary>
        protected bool readFillExecuted;

        #endregion

        #region property

        /// <summary>
        /// An exception in the first block, such as a null Parameter or a boxed value of another
        /// type, falls through to the second block. If both blocks fail the result is false rather
        /// than an exception, so a binding reading this never sees a throw.
        /// </summary>
        public bool IsLastReactivePowerSourceCosPhiFunc()
        {
            try
            {
                // Running device
                uint lastReactivePowerSourceValue = (uint)((SimpleParameterValue)lastReactivePowerSource.Parameter).Value;
                return lastReactivePowerSourceValue == (uint)Core.Enums.LastReactivePowerSource.CosPhi;
            }
            catch (Exception e) { }

            try
            {
                // Simulation
                uint lastReactivePowerSourceValue = (uint)lastReactivePowerSource.ControlValue;
                return lastReactivePowerSourceValue == (uint)Core.Enums.LastReactivePowerSource.CosPhi;
            }
            catch (Exception e) { }

            return false;
        }
        /// <summary>
        /// Recomputed on every get, so the view only shows a new value when a change notification
        /// for this name is raised.
        /// </summary>
        public bool IsLastReactivePowerSourceCosPhi { get { return IsLastReactivePowerSourceCosPhiFunc(); } }
        

        /// <summary>
        /// Uses the same two-step lookup as IsLastReactivePowerSourceCosPhiFunc, but compares
        /// against LastReactivePowerSource.ReactivePower; it returns false when neither source
        /// yields a value.
        /// </summary>
        public bool IsLastReactivePowerSourceReactivePowerFunc()
        {
            try
            {
                // Running device
                uint lastReactivePowerSourceValue = (uint)((SimpleParameterValue)lastReactivePowerSource.Parameter).Value;
                return lastReactivePowerSourceValue == (uint)Core.Enums.LastReactivePowerSource.ReactivePower;
            }
            catch (Exception e) { }

            try
            {
                // Simulation
                uint lastReactivePowerSourceValue = (uint)lastReactivePowerSource.ControlValue;
                return lastReactivePowerSourceValue == (uint)Core.Enums.LastReactivePowerSource.ReactivePower;
            }
            catch (Exception e) { }

            return false;
        }
        public bool IsLastReactivePowerSourceReactivePower { get { return IsLastReactivePowerSourceReactivePowerFunc(); } }

        /// <summary>
        /// Sets the value of the ReactivePowerSetpoint (e.g. to save the value in Defaults.xml)
        /// </summary>
        public IntParameterAdapter ReactivePowerSetpoint
        {
            get
            {
                return reactivePowerSetpoint;
            }
            set
            {
                reactivePowerSetpoint = value;
                RaisePropertyChanged("ReactivePowerSetpoint");
            }
        }

        /// <summary>
        /// Sets the value of the LastReactivePowerSource (e.g. to save the value in Defaults.xml)
        /// </summary>
        public UintParameterAdapter LastReactivePowerSource
        {
            get
            {
                return lastReactivePowerSource;
            }
            set
            {
                lastReactivePowerSource = value;
                RaisePropertyChanged("LastReactivePowerSource");
                // Both IsLastReactivePowerSource flags are computed from this adapter, so
                // replacing it must also notify their bindings.
                RaisePropertyChanged("IsLastReactivePowerSourceCosPhi");
                RaisePropertyChanged("IsLastReactivePowerSourceReactivePower");
            }
        }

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
        /// worker that the timer drives.
        /// </summary>
        public AutoselectReactivePowerViewModel(Core.Connection connection) : base(connection)
        {
            OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_AutoselectReactivePower;
            OperatingModeValue = ReactivePowerMode.Autoselect;

            initTimer();
            initBackgroundWorkerDataReader();
        }

        public void initBackgroundWorkerDataReader()
        {
            dataReader = new BackgroundWorker
            {
                WorkerSupportsCancellation = true
            };

            // ReadData runs on the worker thread. UpdateUIParameters runs when ReadData finishes,
            // whether it returned early, completed or threw.
            dataReader.DoWork += ReadData;
            dataReader.RunWorkerCompleted += UpdateUIParameters;
        }

        /// <summary> Init the timer that triggers a background thread (every X seconds), which updates the parameters read from the inverter.
        /// </summary>
        public void initTimer()
        {
            // Polling period in milliseconds: one read per second.
            int interval = 1000;
            // A due time of 0 makes the first tick fire immediately; later ticks follow every
            // interval on a thread-pool thread.
            timerTriggerDataRead = new System.Threading.Timer(timerTriggered, null, 0, interval);
        }

        private void timerTriggered(Object state)
        {
            try
            {                
                // Polls only while this mode is selected. If the previous read is still running,
                // RunWorkerAsync throws, and the catch below logs that tick instead of queuing it.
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
        /// Worker-thread body. Without a connection or connect handler it logs and returns, leaving
        /// the adapters' previous ControlValues in place.
        /// </summary>
        private void ReadData(object sender, DoWorkEventArgs e)
        {
            // Check if inverter connection exists
            if (Connection == null || Connection.ConnectHandler == null || e.Cancel)
            {
                Log.Error("ReadData: Connection==null");
                return;
            }
            
            // A new service is built for each read, so it always uses the Connection's current
            // Inverter.
            var ps = new ParameterService
            {
                Inverter = (IDevice)Connection.Inverter,
                CheckConnectHandlerWhenReading = true
            };

            // The results go into ControlValue, which the IsLastReactivePowerSource checks fall
            // back to when the device parameter cannot be read.
            CurrentPhaseShiftSetPoint.ControlValue = ps.ReadInverterParameter(1167);
            ReactivePowerSetpoint.ControlValue = ps.ReadInverterParameter(1159);
            LastReactivePowerSource.ControlValue = ps.ReadInverterParameter(1170);
        }

        /// <summary>
        /// Raises notifications by name so bindings re-read the text and flag properties after each
        /// poll.
        /// </summary>
        private void UpdateUIParameters(object sender, RunWorkerCompletedEventArgs e)
        {
            RaisePropertyChanged("CurrentPhaseShiftSetPointText");
            RaisePropertyChanged("ReactivePowerSetpointText");

            RaisePropertyChanged("IsLastReactivePowerSourceReactivePower");
            RaisePropertyChanged("IsLastReactivePowerSourceCosPhi");
        }

        /// <summary>
        /// Resource strings are read when they are assigned, so the name must be reassigned after a
        /// language change.
        /// </summary>
        public override void UpdateLanguageSettings()
        {
            base.UpdateLanguageSettings();
            OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_AutoselectReactivePower;
        }

        /// <summary>
        /// Sealed, so a subclass cannot bypass the guard. The first call runs the base fill and
        /// sets readFillExecuted; every later call returns at once.
        /// </summary>
        protected sealed override void ReadFill()
        {
            if (readFillExecuted) return;

            // Actual Inverter Parameters
            base.ReadFill();
            
            readFillExecuted = true;
        }

        /// <summary>
        /// Skipped once a fill has run, so base initialization happens only before the first fill.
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

    /// <summary>
    /// Argument holder that the cos phi over voltage mode hands to ChartWindowViewModelFactory; it
    /// carries the characteristic's extended Y points.
    /// </summary>
    public class CosPhiOverVoltageChartArguments
    {
        public List<PhaseShiftWrapperViewModel> ExtendedYPoints { get; set; }
    }

    /// <summary>
    /// Plays the same role for a chart fed with YPointWrapperViewModel items, each pairing a rated
    /// voltage with its Y-point adapter.
    /// </summary>
    public class QOverGridVoltageChartArguments
    {
        public List<YPointWrapperViewModel> YPoints { get; set; }
    }
}
