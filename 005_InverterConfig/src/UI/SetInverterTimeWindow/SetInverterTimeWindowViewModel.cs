#region using

using System;
using System.Threading;
using InverterConfig.Core;

#endregion

namespace InverterConfig.UI.SetInverterTimeWindow
{
    /// <summary>
    ///     class <see cref="SetInverterTimeWindowViewModel" /> Viewmodel class for <see cref="SetInverterTimeWindow" />.
    /// </summary>
    public class SetInverterTimeWindowViewModel : InverterConfigViewModelBase
    {
        #region CONSTANTS

        /// <summary>
        ///     Interval in milliseconds for the <see cref="dateTimer" />.
        /// </summary>
        private const short PERIOD = 1000;

        #endregion

        #region Fields

        private Timer dateTimer;
        private DateTime inverterTime;

        #endregion
        #region Properties

        /// <summary>
        ///     Gets or sets date time of inverter displayed on UI.
        /// </summary>
        public DateTime InverterTime
        {
            get { return inverterTime; }
            set
            {
                inverterTime = value;
                RaisePropertyChanged("InverterTime");
            }
        }

        #endregion

        #region Overrides

        public override void SetUp(object[] args)
        {
            // The first tick fires one PERIOD after creation and then every PERIOD, on a
            // thread-pool thread. args[0] must be a boxed DateTime, or the unboxing cast throws.
            dateTimer = new Timer(UpdateTime, null, PERIOD, PERIOD);
            InverterTime = (DateTime) args[0];
        }

        #endregion
        /// <summary>
        ///     Cleanup <see cref="dateTimer" /> when closing window.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            // This stops further ticks, but a tick already running may still finish.
            dateTimer.Change(Timeout.Infinite, Timeout.Infinite);
            dateTimer = null;
        }

        /// <summary>
        ///     Runs each second to modify <see cref="InverterTime" />.
        /// </summary>
        private void UpdateTime(object state)
        {
            // The clock moves forward locally and is never re-read from the inverter, so the
            // display follows this timer.
            InverterTime = InverterTime.AddSeconds(1);
        }
    }
}
