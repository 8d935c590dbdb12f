/*
 * Edits the heartbeat timeout, a single uint parameter where 0 means disabled, and exposes it both
 * as a duration and as an on/off flag. ReadFill puts the adapter for parameter 1772, index 0,
 * straight into the field and registers it. ReadFinalize then raises change notices so the view
 * picks up both properties. lastTimeoutSet keeps the last non-zero duration, so switching the flag
 * off and on again restores it. SetUp only stores the connection and password service; it does not
 * start a read itself.
 */
using GalaSoft.MvvmLight.CommandWpf;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Resources;
using System.Collections.Generic;
using System.Windows;
using Galaxy.Services.PasswordsV3;

namespace InverterConfig.UI.Heartbeat
{
    public class HeartbeatSettingsViewModel : SavingViewModel
    {
        private UintParameterAdapter heartbeatTimeoutDuration;

        //Used for remembering user input when disabling and enabling the timeout checkbox
        private uint lastTimeoutSet = 1;

        #region Constructor
        public HeartbeatSettingsViewModel()
        { }

        public override void SetUp(object[] args)
        {
            Connection = args[0] as Core.Connection;
            passwordService = args[1] as PasswordService;
        }

        /// <summary>
        /// Closes the window by running CancelCommand with a null parameter.
        /// </summary>
        private void CloseWindow()
        {
            CancelCommand.Execute(null);
        }
        #endregion

        #region Properties
        public UintParameterAdapter HeartbeatTimeoutDuration
        {
            get { return heartbeatTimeoutDuration; }
            set
            {
                //Heartbeat timeout duration cannot be negative or 0, as it would disable it (0 = disabled)
                if (value.ControlValue <= 0)
                {
                    // The incoming adapter is not stored here. The flag setter zeroes the current
                    // adapter and saves its previous value in lastTimeoutSet.
                    HeartbeatTimeoutEnabled = false;
                }
                else
                {
                    heartbeatTimeoutDuration = value;
                    // The value is known to be positive in this branch, so the cast to uint keeps
                    // it unchanged.
                    lastTimeoutSet = (uint)value.ControlValue;
                    RaisePropertyChanged("HeartbeatTimeoutDuration");
                }
            }
        }

        public bool HeartbeatTimeoutEnabled
        {
            // The flag is derived from the stored adapter, so ReadFill must have created it before
            // this getter is read.
            get { return heartbeatTimeoutDuration.ControlValue != 0; }
            set
            {
                switch (value)
                {
                    case true:
                        //Control value cannot be negative or 0, as it would disable the heartbeat
                        if (lastTimeoutSet <= 0)
                        {
                            lastTimeoutSet = 1;
                        }
                        heartbeatTimeoutDuration.ControlValue = lastTimeoutSet;
                        break;
                    case false:
                        // The current value is saved before zeroing. If it is already 0, the true
                        // branch later replaces it with 1.
                        lastTimeoutSet = (uint)heartbeatTimeoutDuration.ControlValue;
                        heartbeatTimeoutDuration.ControlValue = 0;
                        break;
                }

                RaisePropertyChanged("HeartbeatTimeoutEnabled");
            }
        }
        #endregion

        #region protected
        protected override void ReadFill()
        {
            // Assigning the field skips the property setter, so neither the change notice nor
            // lastTimeoutSet comes from the read value at this point.
            heartbeatTimeoutDuration = new UintParameterAdapter(1772, 0);
            ControlsList.AddRange(new List<SavingParameterAdapter>
            {
                HeartbeatTimeoutDuration
            });
        }

        /// <summary>
        /// The adapter was set through the field, so the view learns of it and of its value here.
        /// </summary>
        protected override void ReadFinalize()
        {
            base.ReadFinalize();
            RaisePropertyChanged("HeartbeatTimeoutDuration");
            RaisePropertyChanged("HeartbeatTimeoutEnabled");
        }

        #endregion
    }
}
