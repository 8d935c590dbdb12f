namespace InverterConfig.UI.ReactivePower.OperatingModes
{
    /// <summary>
    /// Fixed-offset mode; it has no graph because HasGraph is left false.
    /// </summary>
    public class QOffsetViewModel : OperatingModeViewModelBase
    {
        /// <summary>
        /// Constructor for design mode.
        /// </summary>
        public QOffsetViewModel()
            : this(null)
        { }

        /// <summary>
        /// Main constructor.
        /// </summary>
        /// <param name="connection"></param>
        public QOffsetViewModel(Core.Connection connection)
            : base(connection)
        {
            OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_QOffset;
            OperatingModeValue = Core.Enums.ReactivePowerMode.QOffset_CosPhiOffset;
        }

        /// <summary>
        /// Update language settings (changed language not via Options). Called from Settings.
        /// </summary>
        public override void UpdateLanguageSettings()
        {
            base.UpdateLanguageSettings();
            // Runs after the base so the name uses the current language.
            OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_QOffset;
        }
    }
}
