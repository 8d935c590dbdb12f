/*
 * Monitoring tab for three float parameters, each wrapped in a FloatParameterAdapter created with
 * a fixed parameter number and 0 as its second argument. ReadFill adds them to the inherited
 * ControlsList, and UpdateLanguageSettings sets the tab title from the resources.
 */
using InverterConfig.Core;
using InverterConfig.Core.DeviceCapabilities;
using InverterConfig.Core.ParameterAdapters;
using Galaxy.WPF;
using Galaxy.Services.PasswordsV3;
using InverterConfig.Helpers;
using GalaSoft.MvvmLight.Command;

namespace InverterConfig.UI.MonitoringTabs
{
    public class ArnPowerReductionViewModel : MonitoringTabBase
    {
        public override GridOptions TabKey => GridOptions.ArnPowerReduction;



        public SavingParameterAdapter ArnStartFrequency { get; set; } = new FloatParameterAdapter(1232,0);

        public SavingParameterAdapter ArnSlopeFactor { get; set; } = new FloatParameterAdapter(1231,0);

        public SavingParameterAdapter FreqRecoveryGradient { get; set; } = new FloatParameterAdapter(1234, 0);

    
        #region ctor

        public ArnPowerReductionViewModel(Connection connection, PasswordService passwordService) : base(connection, passwordService)
        {
        }
        #endregion ctor

        protected override void ReadFill()
        {
            // Adapters are added in declaration order, so ControlsList holds them in that order.
            ControlsList.Add(ArnStartFrequency);
            ControlsList.Add(ArnSlopeFactor);
            ControlsList.Add(FreqRecoveryGradient);
        }

        /// <summary>
        /// Adds nothing beyond the base behaviour.
        /// </summary>
        protected override void ReadFinalize()
        {
            base.ReadFinalize();
        }

        public override void UpdateLanguageSettings()
        {
            TabName = Resources.MainWindow.ArnPowerOverFrequency;
        }
    }
}
