namespace InverterConfig.UI.ParameterImport
{
    using ComDLL.Device;
    using Galaxy.Services.PasswordsV3;

    /// <summary>
    /// View model of the parameter import window; the import itself is its ImportViewModel's.
    /// </summary>
    public class ParameterImportWindowViewModel : InverterConfigViewModelBase
    {
        public ImportViewModel ImportViewModel { get; private set; }

        /// <summary>
        /// True when parameters were written, so the opener reads them again.
        /// </summary>
        public bool RefreshParametersNeeded
        {
            get { return this.ImportViewModel.ParametersSaved; }
        }

        /// <summary>
        /// The expected argument order is inverter, password service.
        /// </summary>
        public override void SetUp(object[] args)
        {
            this.ImportViewModel = new ImportViewModel((IDevice)args[0], (PasswordService)args[1], this);
        }
    }
}
