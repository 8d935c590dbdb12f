/*
 * Configures the power ramp tab of the inverter settings. ReadFill always creates two ramp-time
 * adapters. It adds the normal ramp-rate limit adapters and the increase/decrease rate adapters
 * only when the inverter's parameter list contains their ids, and IsAvailableNormalRampRate
 * records the second check. ReadFinalize runs after the base read and copies the limit values into
 * the MinLimit and MaxLimit of the rate adapters, so entries are bounded by what the device
 * reports. UpdateLanguageSettings nudges the four editable values to make their displayed texts
 * refresh, then sets the tab title.
 */
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.DeviceCapabilities;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Resources;

namespace InverterConfig.UI.MonitoringTabs
{
    public class PowerRampViewModel : MonitoringTabBase
    {
        /// <summary>
        /// Element 0 of this parameter is the ramp after a grid fault, and element 1 is the ramp
        /// after grid connection.
        /// </summary>
        private const ushort PowerDeratingParameterId = 1201;
        /// <summary>
        /// Element 0 is the lower limit and element 1 is the upper limit for the normal ramp rates.
        /// These values are only read and are used to bound the rates.
        /// </summary>
        private const ushort NormalRampRateLimitationParameterId = 1138;
        /// <summary>
        /// Element 0 is the increasing ramp rate and element 1 is the decreasing ramp rate.
        /// </summary>
        private const ushort NormalRampRateConfigParameterId = 1136;

        /// <summary>
        /// These fields are declared with the base adapter types, but ReadFill assigns the specific
        /// adapter subclasses to them.
        /// </summary>
        private SavingParameterAdapter powerRampAfterGridConnection;
        private SavingParameterAdapter powerRampAfterGridFault;
        private SavingParameterAdapter increasingPowerRampRate;
        private SavingParameterAdapter decreasingPowerRampRate;
        private ReadingParameterAdapter normalRampRateLowerLimit;
        private ReadingParameterAdapter normalRampRateUpperLimit;
        private bool isAvailableNormalRampRate;

        public PowerRampViewModel(Connection connection, PasswordService passwordService)
            : base(connection, passwordService)
        {

        }

        public SavingParameterAdapter PowerRampAfterGridConnection
        {
            get { return powerRampAfterGridConnection; }
            set
            {
                powerRampAfterGridConnection = value;
                RaisePropertyChanged("PowerRampAfterGridConnection");
            }
        }

        public SavingParameterAdapter PowerRampAfterGridFault
        {
            get { return powerRampAfterGridFault; }
            set
            {
                powerRampAfterGridFault = value;
                RaisePropertyChanged("PowerRampAfterGridFault");
            }
        }

        public SavingParameterAdapter IncreasingPowerRampRate
        {
            get { return increasingPowerRampRate; }
            set
            {
                increasingPowerRampRate = value;
                RaisePropertyChanged("IncreasingPowerRampRate");
            }
        }

        public SavingParameterAdapter DecreasingPowerRampRate
        {
            get { return decreasingPowerRampRate; }
            set
            {
                decreasingPowerRampRate = value;
                RaisePropertyChanged("DecreasingPowerRampRate");
            }
        }

        public bool IsAvailableNormalRampRate
        {
            get { return isAvailableNormalRampRate; }
            set
            {
                isAvailableNormalRampRate = value;
                RaisePropertyChanged("IsAvailableNormalRampRate");
            }
        }

        public ReadingParameterAdapter NormalRampRateUpperLimit
        {
            get { return normalRampRateUpperLimit; }
            set
            {
                normalRampRateUpperLimit = value;
                RaisePropertyChanged("NormalRampRateUpperLimit");
            }
        }

        public ReadingParameterAdapter NormalRampRateLowerLimit
        {
            get { return normalRampRateLowerLimit; }
            set
            {
                normalRampRateLowerLimit = value;
                RaisePropertyChanged("NormalRampRateLowerLimit");
            }
        }

        public override GridOptions TabKey => GridOptions.PowerRamp;

        /// <summary>
        /// Every adapter's value is stored, set to Math.PI, then restored, so it changes twice and
        /// ends where it started. If a value already equals Math.PI, the first assignment is no
        /// change. All four adapters are dereferenced without a null check.
        /// </summary>
        public override void UpdateLanguageSettings()
        {
            // this is a workaround to force the refresh of the textblocks of the power ramp settings
            var help = PowerRampAfterGridFault.ControlValue;
            PowerRampAfterGridFault.ControlValue = System.Math.PI;
            PowerRampAfterGridFault.ControlValue = help;

            help = PowerRampAfterGridConnection.ControlValue;
            PowerRampAfterGridConnection.ControlValue = System.Math.PI;
            PowerRampAfterGridConnection.ControlValue = help;

            help = IncreasingPowerRampRate.ControlValue;
            IncreasingPowerRampRate.ControlValue = System.Math.PI;
            IncreasingPowerRampRate.ControlValue = help;

            help = DecreasingPowerRampRate.ControlValue;
            DecreasingPowerRampRate.ControlValue = System.Math.PI;
            DecreasingPowerRampRate.ControlValue = help;

            TabName = InverterConfig.Resources.MainWindow.PowerRampText;
        }

        /// <summary>
        /// An exception anywhere in here is logged and not rethrown. Adapters added before the
        /// failure stay in ControlsList, and the later ones stay unassigned.
        /// </summary>
        protected override void ReadFill()
        {
            try
            {
                PowerRampAfterGridFault = new RampTimeParameterAdapter(PowerDeratingParameterId,
                    0);
                ControlsList.Add(PowerRampAfterGridFault);

                PowerRampAfterGridConnection = new RampTimeParameterAdapter(PowerDeratingParameterId,
                    1);
                ControlsList.Add(PowerRampAfterGridConnection);

                // Connection and its chain are not null-checked here. A null link throws, and the
                // catch below handles it.
                if (Connection.Inverter.Parameters.ParametersList.ContainsKey(NormalRampRateLimitationParameterId))
                {
                    NormalRampRateLowerLimit = new NormalRampRateLimitsParameterAdapter(NormalRampRateLimitationParameterId, 0);
                    ControlsList.Add(NormalRampRateLowerLimit);

                    NormalRampRateUpperLimit = new NormalRampRateLimitsParameterAdapter(NormalRampRateLimitationParameterId, 1);
                    ControlsList.Add(NormalRampRateUpperLimit);
                }

                // Only this check sets IsAvailableNormalRampRate. It is independent of the limit
                // check above, so either group of adapters can exist without the other.
                if (Connection.Inverter.Parameters.ParametersList.ContainsKey(NormalRampRateConfigParameterId))
                {
                    IsAvailableNormalRampRate = true;
                    IncreasingPowerRampRate = new NormalRampRateParameterAdapter(NormalRampRateConfigParameterId,
                        0);
                    ControlsList.Add(IncreasingPowerRampRate);

                    DecreasingPowerRampRate = new NormalRampRateParameterAdapter(NormalRampRateConfigParameterId,
                        1);
                    ControlsList.Add(DecreasingPowerRampRate);
                }
                else
                {
                    IsAvailableNormalRampRate = false;
                }
            }
            catch (System.Exception e)
            {
                Log.Error($"Error in PowerRampViewModel ReadFill() method {e}");
            }
        }

        /// <summary>
        /// The base read runs first, so the limit adapters hold their read ControlValue before it
        /// is copied. For example, limits read as 5 and 50 give both rate adapters a MinLimit of 5
        /// and a MaxLimit of 50.
        /// </summary>
        protected override void ReadFinalize()
        {
            base.ReadFinalize();

            try
            {
                // Increase and decrease ramp rates for normal operation have to be in between the provided min and max limits
                if (NormalRampRateUpperLimit != null && NormalRampRateUpperLimit.IsExistent)
                {
                    IncreasingPowerRampRate.MaxLimit = NormalRampRateUpperLimit.ControlValue;
                    DecreasingPowerRampRate.MaxLimit = NormalRampRateUpperLimit.ControlValue;
                }

                if (NormalRampRateLowerLimit != null && NormalRampRateLowerLimit.IsExistent)
                {
                    IncreasingPowerRampRate.MinLimit = NormalRampRateLowerLimit.ControlValue;
                    DecreasingPowerRampRate.MinLimit = NormalRampRateLowerLimit.ControlValue;
                }
            }
            catch (System.Exception e)
            {
                Log.Error($"Error in PowerRampViewModel ReadFinalize() method {e}");
            }
        }
    }
}
