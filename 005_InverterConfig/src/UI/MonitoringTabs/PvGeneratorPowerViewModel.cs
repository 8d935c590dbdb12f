/*
 * Holds one PV generator power setting for a monitoring tab. On read, it checks that the device's
 * parameter list is reachable. If the device reports parameter 1155, it creates an adapter for
 * element 0 of that parameter and adds it to the control list; otherwise no adapter is created. On
 * a language change, the adapter's value is set to a different number and then back again.
 */
using System;
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.DeviceCapabilities;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Resources;

namespace InverterConfig.UI.MonitoringTabs
{
    public class PvGeneratorPowerViewModel : MonitoringTabBase
    {

        private SavingParameterAdapter pvGeneratorPower;

        public PvGeneratorPowerViewModel(Connection connection, PasswordService passwordService)
            : base(connection, passwordService)
        {
        }

        public SavingParameterAdapter PvGeneratorPower
        {
            get
            {
                return this.pvGeneratorPower;
            }

            set
            {
                this.pvGeneratorPower = value;
                this.RaisePropertyChanged("PvGeneratorPower");
            }
        }
        
        /// <inheritdoc />
        public override GridOptions TabKey
        {
            get { return GridOptions.ChargeControl; }
        }

        public override void UpdateLanguageSettings()
        {
            // This line is used to trigger the Adapters to update values in their Controlled decimal values. Some will be changed depending on their Measuring Unit if the user changes the language.
            var currentValue = PvGeneratorPower.ControlValue;
            PvGeneratorPower.ControlValue = Math.PI;
            PvGeneratorPower.ControlValue = currentValue;
        }

        protected override void ReadFill()
        {
            try
            {
                // Any missing link from the connection down to the parameter list ends the read
                // with a logged error, and no adapter is created.
                if (Connection == null || Connection.Inverter == null || Connection.Inverter.Parameters == null || Connection.Inverter.Parameters.ParametersList == null)
                {
                    Log.Error("Device not connected");
                    return;
                }

                // Can we read the pv generator power target setting?
                if (this.Connection.Inverter.Parameters.ParametersList.ContainsKey(1155))
                {
                    this.PvGeneratorPower = new PvGeneratorPowerAdapter(1155, 0);
                    this.ControlsList.Add(this.PvGeneratorPower);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with the parameter number and are not rethrown, so a failed
                // read leaves the tab without a new adapter.
                Log.Error(string.Format("Error when trying to read parameter for Pv generator power ({0}) {1}", 1155, ex));
            }
        }
    }
}
