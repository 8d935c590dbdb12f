/*
 * Backs the language dialog. ReadParameters loads every language known to LanguageManager into a
 * code-to-name dictionary and preselects the saved one. The combo box changes
 * SelectedLanguageIndex, which enables Apply when the index moves. OK either applies the choice
 * under a progress task and then closes, or simply closes. Applying switches LanguageManager,
 * stores the code in the settings and raises the LanguageChanged request.
 */
#region Includes

using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Galaxy.WPF;
using InverterConfig.Helpers;
using InverterConfig.Resources;
using Messages = InverterConfig.Resources.Messages;
using Settings = InverterConfig.Properties.Settings;

#endregion

namespace InverterConfig.UI.Language
{
    public class LanguageWindowViewModel : SavingViewModel
    {
        #region Attributes

        private ICommand _okCommand;

        private int _selectedLanguageIndex;

        private bool _applyLanguageEnabled;
        #endregion

        #region Properties




        public ICommand OKCommand
        {
            get
            {
                if (_okCommand == null)
                {
                    _okCommand = new RelayCommand(
                        param => OKCommandExecute());
                }

                return _okCommand;
            }
        }

        /// <summary>
        ///     Non-modifable list of all Inverter supported languages, <languageCode> is a key and <displayedLanguageName> is a
        ///     value
        /// </summary>
        public Dictionary<string, string> Languages { get; private set; }

        public int SelectedLanguageIndex
        {
            get
            {
                return _selectedLanguageIndex;
            }
            set
            {
                // Apply is compared against the last stored index, not against the saved language.
                // With saved index 2, choosing 3 and then back to 2 leaves Apply enabled, while
                // writing the same index twice turns it off.
                if (_selectedLanguageIndex != value)
                {
                    _selectedLanguageIndex = value;
                    ApplyLanguageEnabled = true;
                }
                else
                {
                    ApplyLanguageEnabled = false;
                }


                RaisePropertyChanged("SelectedLanguageIndex");
            }
        }

        public bool ApplyLanguageEnabled
        {
            get
            {
                return _applyLanguageEnabled;
            }
            set
            {
                _applyLanguageEnabled = value;
                RaisePropertyChanged("ApplyLanguageEnabled");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The index goes into the field, not the property, and Apply is reset after the combo box
        /// took the list and the index. IndexOf gives -1 when the saved code is not in the list.
        /// </summary>
        public void ReadParameters()
        {
            //load of all the supported languages
            LoadLanguages();

            //find the index of language, we need it to preselect ComboBox item when dialog will be shown
            _selectedLanguageIndex = System.Array.IndexOf(Languages.Keys.ToArray(), Settings.Default.CurrentLanguage);
            RaisePropertyChanged("Languages");
            RaisePropertyChanged("SelectedLanguageIndex");
            ApplyLanguageEnabled = false;
        }

        protected void OKCommandExecute()
        {
            Log.Debug("OKCommandExecute entered");

            // With Apply set, ChangeLanguage runs under the progress dialog and CloseWindow is
            // passed as its follow-up; otherwise the window closes at once.
            if (ApplyLanguageEnabled)
            {
                ProgressViewModel.ExecuteProgressTask(Messages.ChangingLanguageMessageText, ChangeLanguage, CloseWindow);
            }
            else
            {
                CloseWindow();
            }

            Log.Debug("OKCommandExecute exited");
        }

        private void CloseWindow()
        {
            CancelCommand.Execute(null);
        }

        private void LoadLanguages()
        {
            Languages = new Dictionary<string, string>();

            foreach (var lang in LanguageManager.AllLanguages)
            {
                // The key is the culture name; the value is the native name with its first
                // character upper-cased. An empty native name makes First throw, and a repeated
                // culture name makes Add throw.
                Languages.Add(lang.Name, lang.NativeName.First().ToString().ToUpper() + lang.NativeName.Substring(1));
            }
        }

        private void ChangeLanguage()
        {
            Log.Debug("ChangeLanguage entered");

            // Maps the index back through Keys of the same dictionary ReadParameters searched,
            // relying on both walks seeing the keys in the same order.
            var selectedLanguageCode = Languages.Keys.ElementAt(SelectedLanguageIndex);

            // The four progress steps add 30, 20, 30 and 20, reaching 100 when the bar starts at
            // 0.
            ProgressViewModel.ProgressValue += 30;

            LanguageManager.UseLanguage(selectedLanguageCode);

            Settings.Default.CurrentLanguage = selectedLanguageCode;

            // A failed save is only logged; the language stays applied for this session, but the
            // new code is not written to disk.
            try
            {
                Settings.Default.Save();
            }
            catch (System.Exception saveException)
            {
                Log.Error("Unable to save configuration", saveException);
            }

            ProgressViewModel.ProgressValue += 20;

            requestService.LaunchRequest("LanguageChanged");

            ProgressViewModel.ProgressValue += 30;

            ApplyLanguageEnabled = false;

            ProgressViewModel.ProgressValue += 20;

            Log.Debug("ChangeLanguage exited");
        }

        #endregion
    }
}
