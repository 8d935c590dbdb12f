/*
 * Reuses QSavedViewModel's rated-power reading and its relative/absolute conversion under a
 * different operating mode value and display name.
 */
namespace InverterConfig.UI.ReactivePower.OperatingModes
{
    public class QSavedAPRViewModel : QSavedViewModel
    {
        public QSavedAPRViewModel(Core.Connection connection)
            : base(connection)
        {
            // Overwrites the QSaved value and name that the base constructor has just set.
            OperatingModeValue = Core.Enums.ReactivePowerMode.QSavedActivePowerReduction;
            OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_QSavedActivePowerReduction;
        }

        /// <summary>
        ///  Update language settings (changed language not via Options). Called from Settings.
        /// </summary>
        public override void UpdateLanguageSettings()
        {
            // The base call sets the QSaved name first and the next line replaces it, so this
            // order must stay.
            base.UpdateLanguageSettings();
            OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_QSavedActivePowerReduction;
        }
    }
}
