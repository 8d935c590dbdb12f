/*
 * Lets the user choose metric or imperial units, stores the choice in application settings and
 * announces it to the rest of the program. SetUp fills the choices and loads the stored value. The
 * selection setter leaves ApplySystemOfUnitsEnabled true only when the latest assignment changed
 * the value. On save, an enabled apply runs ChangeSystemOfUnits under a progress task and closes
 * the window afterwards; otherwise the window closes at once.
 */
using System.Collections.Generic;
using System.Diagnostics;
using InverterConfig.Core.Enums;
using SystemOfUnitsResources = InverterConfig.Resources.SystemOfUnitsWindow;
using System;

namespace InverterConfig.UI.SystemOfUnits
{
    public class SystemOfUnitsViewModel : SavingViewModel
    {
        private Dictionary<Core.Enums.SystemOfUnits, string> systemsOfUnits;
        private Core.Enums.SystemOfUnits selectedSystemOfUnits;
        private bool applySystemOfUnitsEnabled;

        public SystemOfUnitsViewModel()
        {
        }

        public override void SetUp(object[] args)
        {
            FillSystemsOfUnints();
            SelectedSystemOfUnits = Properties.Settings.Default.SystemOfUnits;
            // This reset must come last: loading the stored setting through the setter enables
            // apply whenever that setting differs from the field's default enum value, before the
            // user has picked anything.
            ApplySystemOfUnitsEnabled = false;
        }

        public Dictionary<Core.Enums.SystemOfUnits, string> SystemsOfUnits
        {
            get { return systemsOfUnits; }
            private set
            {
                systemsOfUnits = value;
                // ReSharper disable once ExplicitCallerInfoArgument
                RaisePropertyChanged("SystemsOfUnits");
            }
        }

        public Core.Enums.SystemOfUnits SelectedSystemOfUnits
        {
            get { return selectedSystemOfUnits; }
            set
            {
                // Only an assignment that differs from the held value enables apply; assigning the
                // same value again disables it.
                if (selectedSystemOfUnits != value)
                {
                    selectedSystemOfUnits = value;
                    ApplySystemOfUnitsEnabled = true;
                }
                else
                {
                    ApplySystemOfUnitsEnabled = false;
                }
            
                // ReSharper disable once ExplicitCallerInfoArgument
                RaisePropertyChanged("SelectedSystemOfUnits");
            }
        }

        public bool ApplySystemOfUnitsEnabled
        {
            get { return applySystemOfUnitsEnabled; }
            set
            {
                applySystemOfUnitsEnabled = value;
                // ReSharper disable once ExplicitCallerInfoArgument
                RaisePropertyChanged("ApplySystemOfUnitsEnabled");
            }
        }

        protected override void OnSaveView(Action callback, bool showSuccessMessage = true)
        {
            Log.Debug("OnSaveView entered");
            if (ApplySystemOfUnitsEnabled)
            {
                // CloseWindow is passed as the completion action, so the window closes after the
                // unit change has run.
                ProgressViewModel.ExecuteProgressTask(Resources.Messages.ChangingSystemOfUnitsMessageText, ChangeSystemOfUnits, CloseWindow);
            }
            else
            {
                CloseWindow();
            }

            Log.Debug("OnSavePressed exited");
        }

        private void CloseWindow()
        {
            CancelCommand.Execute(null);
        }

        private void FillSystemsOfUnints()
        {
            SystemsOfUnits = new Dictionary<Core.Enums.SystemOfUnits, string>
            {
                { Core.Enums.SystemOfUnits.Metric  ,SystemOfUnitsResources.MetricSystemName},
                { Core.Enums.SystemOfUnits.Imperial , SystemOfUnitsResources.ImperialSystemName}
            };
        }

        private void ChangeSystemOfUnits()
        {
            Log.Debug("ChangeSystemOfUnits entered");
            // The four increments add up to a full 100: 30, 20, 30 and 20.
            ProgressViewModel.ProgressValue += 30;
            Properties.Settings.Default.SystemOfUnits = selectedSystemOfUnits;

            try
            {
                // A failed save is logged and swallowed. The in-memory setting has already
                // changed, and the request below is still sent.
                Properties.Settings.Default.Save();
            }
            catch (Exception ex)
            {
                Log.Error("Unable to save configuration" , ex);
            }
            
            ProgressViewModel.ProgressValue += 20;
            // A named request that tells other parts of the program the unit system has changed.
            requestService.LaunchRequest("SystemOfUnitsChanged");
            ProgressViewModel.ProgressValue += 30;
            ApplySystemOfUnitsEnabled = false;
            ProgressViewModel.ProgressValue += 20;
            Log.Debug("ChangeSystemOfUnits exited");
        }
    }
}
