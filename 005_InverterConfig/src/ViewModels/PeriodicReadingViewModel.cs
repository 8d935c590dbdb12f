/*
 * View model that rereads its parameters on a System.Timers.Timer. StartMonitoring and
 * StopMonitoring turn the timer on and off, and each tick calls the inherited ReadParameters.
 */
namespace InverterConfig.ViewModels
{
    using System.Collections.Generic;
    using System.Timers;
    using InverterConfig.Core.ParameterAdapters;
    using InverterConfig.UI;
    
    public class PeriodicReadingViewModel : ReadingViewModel
    {
        private Timer readTimer;

        public PeriodicReadingViewModel(Core.Connection connection, int interval)
            : base(connection)
        {
            // The interval is in milliseconds, and AutoReset keeps the timer repeating; Elapsed
            // runs on a thread-pool thread.
            this.readTimer = new Timer(interval);
            this.readTimer.AutoReset = true;
            this.readTimer.Elapsed += timerAction;
        }

        /// <summary>
        /// Defaults to 1000 ms. Only this constructor sets ControlsList, to an empty list.
        /// </summary>
        public PeriodicReadingViewModel(Core.Connection connection) :
            this(connection, 1000)
        {
            this.ControlsList = new List<IParameterAdapter>();
        }

        public void StartMonitoring()
        {
            this.readTimer.Enabled = true;
        }

        public void StopMonitoring()
        {
            this.readTimer.Enabled = false;
        }

        private void timerAction(object sender, ElapsedEventArgs e)
        {
            // The timer is paused while reading so that a slow read cannot overlap the next tick.
            // Restarting it gives a full interval after each read.
            this.readTimer.Enabled = false;
            this.ReadParameters();
            this.readTimer.Enabled = true;
        }

        protected override void ReadInitialize()
        {
        }
    }
}
