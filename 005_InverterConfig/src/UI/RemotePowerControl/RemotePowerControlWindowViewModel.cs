/*
 * Edits two settings, a communication timeout and a fallback power level. Each is held in its own
 * parameter adapter, which ReadFill creates and registers in the inherited ControlsList. SetUp
 * takes only the connection and the password service, by position. On a language change, both
 * values are changed and then restored so that bound views receive change notifications again.
 */
using System;
using System.Windows;
using InverterConfig.Core;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Helpers;
using Galaxy.Services.PasswordsV3;
using Galaxy.WPF;
using InverterConfig.Core.Managers;
using Galaxy.Extensions;

namespace InverterConfig.UI.RemotePowerControl
{
    public class RemotePowerControlWindowViewModel : SavingViewModel
    {
        #region Properties

        private SecondsParameterAdapter communicationTimeout;
        private FallbackPowerParameterAdapter fallbackPowerLevel;

        public SecondsParameterAdapter CommunicationTimeout
        {
            get { return communicationTimeout; }
            set
            {
                communicationTimeout = value;
                RaisePropertyChanged("CommunicationTimeout");
            }
        }

        public FallbackPowerParameterAdapter FallbackPowerLevel
        {
            get { return fallbackPowerLevel; }
            set
            {
                fallbackPowerLevel = value;
                RaisePropertyChanged("FallbackPowerLevel");
            }
        }
        #endregion


        protected override void ReadLoad()
        {
            base.ReadLoad();
        }

        private void CloseWindow()
        {
        }

        #region Constructors

        public RemotePowerControlWindowViewModel()
        {
        }

        #endregion
        #region Overrides

        public override void SetUp(object[] args)
        {
            Connection = args[0] as Core.Connection;
            passwordService = args[1] as PasswordService;
        }

        #endregion
        protected override void ReadFill()
        {
            // F0 is the standard fixed-point format with no decimal places, so the timeout shows
            // as a whole number.
            CommunicationTimeout = new SecondsParameterAdapter(1217, 0)
            {
                FormatString = "F0"
            };
            ControlsList.Add(CommunicationTimeout);

            FallbackPowerLevel = new FallbackPowerParameterAdapter(1216, 0);
            ControlsList.Add(FallbackPowerLevel);
        }

        protected override void ReadFinalize()
        {
            base.ReadFinalize();
        }

        /// <summary>
        /// ReadFill must have run first; before that, both adapters are null and the first access
        /// throws.
        /// </summary>
        public override void UpdateLanguageSettings()
        {
            //we call the setter twice because no PropertyChanged event is fired if the value stays the same

            var tmp1 = CommunicationTimeout.ControlValue;
            // For example, a stored 30 becomes Math.PI and then 30 again, so the second assignment
            // counts as a change and notifies.
            CommunicationTimeout.ControlValue = Math.PI;
            CommunicationTimeout.ControlValue = tmp1;

            var tmp2 = FallbackPowerLevel.ControlValue;
            FallbackPowerLevel.ControlValue = Math.PI;
            FallbackPowerLevel.ControlValue = tmp2;
        }
    }
}
