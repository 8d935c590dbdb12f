/*
 * Polls a single configuration-send register on a timer and shows whether a send can be triggered.
 * Each tick reads the parameters and enables the button with one label when the value is zero, or
 * disables it with another label for any other value. Saving sets the register's control to 1 and
 * disables the button until a later tick reads zero again. The timer is stopped when the
 * connection raises its disconnect-on-error event, and Dispose removes that handler.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Timers;
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.Constants;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Resources;
using InverterConfig.Properties;
using Timer = System.Timers.Timer;

namespace InverterConfig.UI.Portal
{
    public class SendConfigurationViewModel : SavingViewModel, IDisposable
    {
        #region Members

        private const ushort SendConfigurationRegister = 472;

        /// <summary>
        /// Shown until the first timer tick replaces it.
        /// </summary>
        private string statusSendConfigurationLabel = "...";
        private byte sendConfigurationValue;

        private Timer timer;

        /// <summary>
        /// Each tick calls ReadParameters, so these flags let initialization run and the adapter be
        /// added only once; ControlsList[0] is therefore always the register adapter.
        /// </summary>
        private bool controlsInitialized, controlsCreated;
        private bool isSendConfigurationEnabled;

        #endregion

        #region Properties

        public bool IsSendConfigurationEnabled
        {
            get
            {
                return isSendConfigurationEnabled;
            }
            set
            {
                isSendConfigurationEnabled = value;
                RaisePropertyChanged("IsSendConfigurationEnabled");
            }
        }

        public string StatusSendConfigurationLabel
        {
            get
            {
                return statusSendConfigurationLabel;
            }
            set
            {
                statusSendConfigurationLabel = value;
                RaisePropertyChanged("StatusSendConfigurationLabel");
            }
        }

        #endregion

        #region Constructors

        public SendConfigurationViewModel(Connection connection, PasswordService passwordService)
            : base(connection, passwordService)
        {
            Connection.DisconnectOnError += DisconnectOnError;
        }

        #endregion

        #region Overriden Methods

        protected override void ReadInitialize()
        {
            if (!controlsInitialized)
            {
                base.ReadInitialize();
                controlsInitialized = true;
            }
        }

        protected override void ReadFill()
        {
            if (!controlsCreated)
            {
                var param = new UintParameterAdapter(SendConfigurationRegister)
                            { ControlValue = 0 };
                var control = param as SavingParameterAdapter;

                ControlsList.Add(control);
                controlsCreated = true;
            }
        }

        protected override void OnSaveView(Action callback, bool showSuccessMessage = true)
        {
            // Uses the value read at the last tick; the adapter's value becomes 1 when that value
            // was not 1.
            if (sendConfigurationValue != 1)
            {
                ControlsList[0].ControlValue = 1;
            }

            // No callback and no success message; the button is disabled immediately rather than
            // waiting for the next poll.
            base.OnSaveView(null, false);
            IsSendConfigurationEnabled = false;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each call creates a new timer with the configured interval; the tick handler is attached
        /// before Start.
        /// </summary>
        public void StartTimer()
        {
            timer = new Timer();
            timer.Elapsed += dispatcherTimer_Tick;
            timer.Interval = InverterConstants.SendConfigurationInterval;
            timer.Start();
        }

        /// <summary>
        /// Safe to call before StartTimer, because a null timer is skipped.
        /// </summary>
        public void StopTimer()
        {
            if (timer != null)
            {
                timer.Enabled = true;
                timer.Stop();
                timer.Elapsed -= dispatcherTimer_Tick;
            }
        }

        public void Dispose()
        {
            Connection.DisconnectOnError -= DisconnectOnError;
        }
        #endregion
        #region Events

        /// <summary>
        /// System.Timers raises Elapsed on a pool thread, so the culture from the settings is set
        /// here for the localized labels.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(Settings.Default.CurrentLanguage);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Settings.Default.CurrentLanguage);

            // The timer is disabled while the register is read, so slow reads do not overlap with
            // further ticks; it is enabled again at the end.
            timer.Enabled = false;
            ReadParameters();
            sendConfigurationValue = (byte)ControlsList[0].ControlValue;

            if (sendConfigurationValue == 0)
            {
                IsSendConfigurationEnabled = true;
                StatusSendConfigurationLabel = InverterConfig.Resources.PortalWindow.ConfigurationForwardingLabel0;
            }
            else
            {
                IsSendConfigurationEnabled = false;
                StatusSendConfigurationLabel = InverterConfig.Resources.PortalWindow.ConfigurationForwardingLabel1;
            }

            timer.Enabled = true;
        }

        #endregion

        /// <summary>
        /// Attached in the constructor; stops polling once the connection reports an error
        /// disconnect.
        /// </summary>
        private void DisconnectOnError(object sender, EventArgs e)
        {
            StopTimer();
        }
    }
}
