/*
 * Reuses QUnsavedViewModel's once-a-second polling of the reactive power setpoint under a
 * different operating mode value and display name.
 */
namespace InverterConfig.UI.ReactivePower.OperatingModes
{
    public class QUnsavedAPRViewModel : QUnsavedViewModel
    {
        public QUnsavedAPRViewModel(Core.Connection connection)
            : base(connection)
        {
            // Replaces the QUnsaved value and name set by the base constructor, which has already
            // started the polling timer.
            OperatingModeValue = Core.Enums.ReactivePowerMode.QUnsavedActivePowerReduction;
            OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_QUnsavedActivePowerReduction;
        }

        /// <summary>
        ///  Update language settings (changed language not via Options). Called from Settings.
        /// </summary>
        public override void UpdateLanguageSettings()
        {
            // The base call sets the QUnsaved name, which the next line overrides.
            base.UpdateLanguageSettings();
            OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_QUnsavedActivePowerReduction;
        }
    }
}
