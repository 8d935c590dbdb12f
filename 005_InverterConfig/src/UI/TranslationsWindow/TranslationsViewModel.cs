/*
 * Builds a side-by-side list of UI strings for checking translations. For each resource class
 * listed in fillResourceTypes, it reads every entry of the current UI culture's resource set and
 * pairs it with the same key looked up in en-IN. Each line holds the current-culture value
 * right-aligned to 100 characters, a pipe, and then the English value. FillCommand runs the build
 * and assigns the finished list to AllResourceStrings in one step, so a single property
 * notification refreshes the view.
 */
using ComDLL.Device;
using Galaxy.WPF;
using InverterConfig.Core.Enums;
using InverterConfig.Core.Utils;
using InverterConfig.Helpers;
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Input;

using InverterConfig.Resources;

namespace InverterConfig.UI.TranslationsWindow
{
    public class TranslationsViewModel : ReadingViewModel
    {
        #region Constructors

        public TranslationsViewModel()
        {

        }

        #endregion Constructors

        /// <summary>
        /// Replaced as a whole rather than changed in place, because an ArrayList raises no
        /// collection-change notifications.
        /// </summary>
        private ArrayList allResourceStrings;
        public ArrayList AllResourceStrings
        {
            get
            {
                return allResourceStrings;
            }
            set
            {
                allResourceStrings = value;
                RaisePropertyChanged("AllResourceStrings");
            }
        }

        /// <summary>
        /// Fixed set of resource classes to scan; a resource class missing from this list never
        /// appears in the output.
        /// </summary>
        private ArrayList fillResourceTypes()
        {
            ArrayList types = new ArrayList();            
            types.Add(typeof(Resources.AboutWindow));
            types.Add(typeof(Resources.ActiveDeratingFunction));
            types.Add(typeof(Resources.AnalogueInputWindow));
            types.Add(typeof(Resources.CANParticipant));
            types.Add(typeof(Resources.ConnectionTimeWindow));
            types.Add(typeof(Resources.ConnectWindow));
            types.Add(typeof(Resources.CountryBasedSettingsWindow));
            types.Add(typeof(Resources.CountryCodeWindow));
            types.Add(typeof(Resources.DataExport));
            types.Add(typeof(Resources.DataLoggerSettingsWindow));
            types.Add(typeof(Resources.DcAcTemperatureStatus));
            types.Add(typeof(Resources.DeclarationOfInverterOutputPowerLimitation));
            types.Add(typeof(Resources.Default));
            types.Add(typeof(Resources.ErrorDetailsWindow));
            types.Add(typeof(Resources.ErrorEventWindow));
            types.Add(typeof(Resources.ErrorTypes));
            types.Add(typeof(Resources.ExternalMonitoringWindow));
	        types.Add(typeof(Resources.FirmwareStrings));
	        types.Add(typeof(Resources.FirmwareUpdateWindow));
            types.Add(typeof(Resources.HeartbeatSettingsWindow));
            types.Add(typeof(Resources.ImportWindow));
            types.Add(typeof(Resources.IndividualPortalServer));
            types.Add(typeof(Resources.Installer));
            types.Add(typeof(Resources.InverterStates));
            types.Add(typeof(Resources.InverterStateV4));
            types.Add(typeof(Resources.IPSettingsWindow));
            types.Add(typeof(Resources.MainWindow));
            types.Add(typeof(Resources.ManualRestart));
            types.Add(typeof(Resources.Messages));
            types.Add(typeof(Resources.ParameterExportWindow));
            types.Add(typeof(Resources.ParameterGroups));
            types.Add(typeof(Resources.ParameterImportWindow));
            types.Add(typeof(Resources.PasswordWindow));
            types.Add(typeof(Resources.PortalWindow));
            types.Add(typeof(Resources.PowerReductionReasons));
            types.Add(typeof(Resources.PreferencesWindow));
            types.Add(typeof(Resources.ReactivePowerSettingsWindow));
            types.Add(typeof(Resources.RS485SettingsWindow));
            types.Add(typeof(Resources.SelftestWindow));
            types.Add(typeof(Resources.SetInverterTime));
            types.Add(typeof(Resources.StateStatus));
            types.Add(typeof(Resources.SystemOfUnitsWindow));
            return types;
        }

        public void fillItemsList()
        {
            ArrayList translationsList = new ArrayList();
            ArrayList resources = fillResourceTypes();
            

            foreach (Type resource in resources)
            {
                // A ResourceManager built from a type locates resources by that type's full name
                // and assembly.
                System.Resources.ResourceManager RM = new System.Resources.ResourceManager(resource);
                // With createIfNotExists and tryParents both true, a culture without its own
                // resources falls back to parent or neutral resources.
                var resourceSet = RM.GetResourceSet(CultureInfo.CurrentUICulture, true, true);

                foreach (System.Collections.DictionaryEntry entry in resourceSet)
                {

                    var resKey = entry.Key;
                    var resValue = entry.Value;
                    // The same key is looked up again in en-IN, with the usual parent-culture
                    // fallback.
                    var resValueEN = RM.GetString(entry.Key.ToString(), new CultureInfo("en-IN"));
                    // PadLeft(100) right-aligns shorter values, e.g. a 10-character value gets 90
                    // leading spaces; longer values are kept whole. Non-string entries are written
                    // through ToString.
                    translationsList.Add(resValue.ToString().PadLeft(100, ' ') + "|" + resValueEN.ToString());
                }
            }

            AllResourceStrings = translationsList;
        }

        private ICommand _fillCommand;
        public ICommand FillCommand
        {
            get
            {
                if (_fillCommand == null)
                {
                    // CanExecute always returns true, so the list can be rebuilt at any time.
                    _fillCommand = new RelayCommand
                    (
                        param => fillItemsList()
                        , param => true);
                }

                return _fillCommand;
            }
        }

        public void ReadParameters()
        {

        }
    }
}
