/*
 * Groups several saving view models under one power-reduction tab. Reading asks each child to read
 * its parameters, then rebuilds this tab's control list from the children's lists. A language
 * change sets the tab name and passes the culture down to each child.
 */
using System.Collections.Generic;
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.DeviceCapabilities;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Resources;

namespace InverterConfig.UI.MonitoringTabs
{
    public class PowerReductionViewModel : MonitoringTabBase
    {
        public PowerReductionViewModel(Connection connection, PasswordService passwordService)
            : base(connection, passwordService)
        {
            this.PowerReductionItems = new List<SavingViewModel>();
        }
        
        /// <inheritdoc />
        public override GridOptions TabKey
        {
            get { return GridOptions.PowerReduction; }
        }
        
        public List<SavingViewModel> PowerReductionItems { get; set; }

        /// <summary>
        /// Sets IsReading, reads every child, then copies the children's adapters into a fresh
        /// control list before clearing IsReading.
        /// </summary>
        public override void ReadParameters()
        {
            this.IsReading = true;

            // Children are read first, so that their control lists hold the adapters made by their
            // own reads when they are copied below.
            foreach (var powerReductionItem in this.PowerReductionItems)
            {
                powerReductionItem.ReadParameters();
            }

            // A new list is built on every read, so adapters from an earlier read are not kept;
            // with no items, the list stays empty.
            this.ControlsList = new List<IParameterAdapter>();
            
            foreach (var powerReductionItem in this.PowerReductionItems)
            {
                this.ControlsList.AddRange(powerReductionItem.ControlsList);
            }

            this.IsReading = false;
        }

        public override void UpdateLanguageSettings()
        {
            this.TabName = InverterConfig.Resources.MainWindow.PowerReductionText;
            foreach (var powerReduction in this.PowerReductionItems)
            {
                powerReduction.CultureLanguage = this.CultureLanguage;
            }
        }
    }
}
