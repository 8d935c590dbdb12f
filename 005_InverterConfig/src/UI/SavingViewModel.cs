/*
 * Adds saving on top of reading for views that edit device parameters. It tracks which bound
 * parameter adapters differ from their initial values and writes those adapters to the connected
 * inverter. The Save and OK commands run the save inside a progress task. That task first raises
 * CheckHasErrors so an attached view can report validation errors, then checks the password level
 * the modified parameters need, then writes storable, SR and LT parameters in that order while
 * advancing the progress bar. Each written adapter takes its control value as its new initial
 * value, so it stops counting as modified. Caught failures become message boxes, and two kinds
 * become a disconnect notification instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using Galaxy.Constants;
using Galaxy.Services;
using Galaxy.Services.PasswordsV3;
using Galaxy.WPF;
using InverterConfig.Core;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.EventArguments;
using InverterConfig.ExceptionTranslation;
using InverterConfig.Helpers;
using Galaxy.Data;
using InverterConfig.Resources;
using DeviceParameters = ComDLL.Device.DeviceParameters;

namespace InverterConfig.UI
{
    public abstract class SavingViewModel : ReadingViewModel
    {
        #region Fields

        /// <summary>
        /// Read only when nothing is modified. If it is set and a success message is requested, a
        /// save with no changes reports success instead of the no-changes message.
        /// </summary>
        bool isDataSavedWithSpecialFunction;
        bool isSaving;
        /// <summary>
        /// Turns business exceptions caught while saving into message text for the user.
        /// </summary>
        readonly ExceptionMngr exceptionMngr;
        protected PasswordService passwordService;
        /// <summary>
        /// Reset to false at the start of every save and set to true only after all parameter
        /// groups have been written, so any caught exception leaves it false.
        /// </summary>
        protected bool lastSaveSucceeded;

        #endregion Fields

        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="SavingViewModel" /> class.</summary>
        /// <param name = "connection">The connection which communicates with the device.</param>
        /// <param name="passwordService">The password service.</param>
        public SavingViewModel(Core.Connection connection, PasswordService passwordService)
            : base(connection)
        {
            exceptionMngr = new ExceptionMngr();
            this.passwordService = passwordService;
        }

        /// <summary>Initializes a new instance of the <see cref="SavingViewModel" /> class. This constructor is used in XAML Editor only.</summary>
        public SavingViewModel()
            : this(null, null)
        {
        }

        #endregion

        #region Events

        public delegate void CheckHasErrorsEvent(CheckHasErrorsEventArgs e);

        /// <summary>
        /// Raised once per save with fresh arguments; a handler sets HasErrors to stop the save
        /// before anything is written.
        /// </summary>
        public event CheckHasErrorsEvent CheckHasErrors;

        #endregion Events

        #region Properties

        /// <summary>
        /// Read only when WritingOrPasswordExceptionCaught is true, to list the parameters that
        /// could not be written, so it must be non-null in that case.
        /// </summary>
        protected List<Core.Entities.ParameterEntity> Faults { get; set; }

        #region Public

        public override bool IsEnabled
        {
            // Editing is disabled while either a read or a save is running.
            get { return !IsReading && !IsSaving; }
        }

        public bool IsDataSavedWithSpecialFunction
        {
            get { return isDataSavedWithSpecialFunction; }
            set { isDataSavedWithSpecialFunction = value; }
        }

        /// <summary>
        /// Cleared at the start of each save and never set in this class; when it is true, the
        /// completion message lists Faults instead of reporting plain success.
        /// </summary>
        public bool WritingOrPasswordExceptionCaught { get; set; }

        public bool IsModified
        {
            get
            {
                // With no control list the view counts as modified, so OK goes through the save
                // path rather than closing directly.
                if(ControlsList == null)
                {
                    return true;
                }
                // An adapter counts as modified while its initial value differs from its control
                // value; SaveParameter removes that difference after each successful write.
                return ControlsList.Select(p => p as SavingParameterAdapter).Count(c => !c.InitialValue.Equals(c.ControlValue)) > 0 ? true : false;
            }
        }

        public List<SavingParameterAdapter> ParametersModified
        {
            get
             {
                // With no controls this returns null rather than an empty list.
                if(ControlsList == null)
                {
                    return null;
                }
                
                var controlParameters = ControlsList.Select(d => d as SavingParameterAdapter);
                if(controlParameters == null)
                {
                    return null;
                }
                // Entries that are not SavingParameterAdapter are dropped. The list is rebuilt on
                // every access, so each caller that reads it several times gets a fresh snapshot
                // each time.
                return controlParameters.Where(c => c != null && !c.InitialValue.Equals(c.ControlValue)).ToList();
            }
        }

        public bool IsSaveValid { get; set; }

        public bool IsSaving
        {
            get { return isSaving; }
            set
            {
                isSaving = value;
                // IsEnabled depends on IsSaving, so both notifications are raised for bindings to
                // update.
                RaisePropertyChanged("IsSaving");
                RaisePropertyChanged("IsEnabled");
            }
        }

        ImageSource taskbarOverlay;
        public ImageSource TaskbarOverlay
        {
            get
            {
                return taskbarOverlay;
            }
            set
            {
                taskbarOverlay = value;
                RaisePropertyChanged("TaskbarOverlay");
            }
        }

        #endregion

        #region Commands

        ICommand okCommand;
        public ICommand OkCommand
        {
            get
            {
                // Created on first access and reused afterwards.
                if (okCommand == null)
                {
                    okCommand = new RelayCommand(param =>
                    {
                        OnSaveViewAndClose();
                    });
                }
                return okCommand;
            }
        }

        ICommand saveCommand;
        public virtual ICommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    // Saves with no follow-up action and with the success message shown.
                    saveCommand = new RelayCommand(param => OnSaveView(null));
                }
                return saveCommand;
            }
        }

        #endregion

        #endregion Properties

        #region Methods

        protected void ShowMessageBox(string message, MessageBoxImage icon)
        {
            var arguments = new MessageBoxArguments
            {
                Message = message,
                Caption = AssemblyInformation.ProductName,
                Buttons = MessageBoxButton.OK,
                Icon = icon,
            };

            // The caption is always the product name and the only button is OK.
            requestService.RequestUntypedMessageBox(arguments);
        }

        protected override void ReadFinalize()
        {
            // Merges the controls of every child SavingViewModel into this control list, so
            // modification checks and saves made here also cover the child views.
            var subViewModels = ChildViewModels.OfType<SavingViewModel>()
                                               .Select(s => s as SavingViewModel);
            foreach(var op in subViewModels)
            {
                ControlsList.AddRange(op.ControlsList);
            }
        }

        protected virtual void OnSaveView(Action callback, bool showSuccessMessage = true)
        {
            // The first action runs the save. The second action then calls the optional callback
            // (OK passes CloseWindow) and clears IsSaving, which re-enables the view.
            ProgressViewModel.ExecuteProgressTask(Messages.ProgressTaskSavingMessageText, () =>
            {
                IsSaving = true;
                ProgressSaveView(showSuccessMessage);
            }, () =>
            {
                if(callback != null)
                {
                    callback();
                }
                IsSaving = false;
            });
        }

        protected void OnCheckHasErrors(CheckHasErrorsEventArgs e)
        {
            if(CheckHasErrors != null)
            {
                CheckHasErrors(e);
            }
        }

        protected void ProgressSaveView(bool showSuccessMessage)
        {
            // Resets progress and the outcome flags so values left by an earlier save do not carry
            // into this one.
            ProgressViewModel.ProgressValue = 0.0;
            lastSaveSucceeded = false;
            WritingOrPasswordExceptionCaught = false;

            CheckHasErrorsEventArgs checkHasErrorsEventArgs = new CheckHasErrorsEventArgs();
            // An attached view fills in HasErrors here; if no handler is attached, the arguments
            // keep their initial value.
            OnCheckHasErrors(checkHasErrorsEventArgs);

            if(!checkHasErrorsEventArgs.HasErrors)
            {
                try
                {
                    if(ParametersModified.Count > 0)
                    {
                        // This is the highest password level any modified parameter needs, and it
                        // is compared with the active level. For example, parameters at levels 1
                        // and 3 against an active level 2 need level 3.
                        SRPasswordLevel maxPasswordLevel = (SRPasswordLevel)ParametersModified.Max(p => p.PasswordLevel);
                        SRPasswordLevel currentPasswordLevel = passwordService.GetActivePasswordLevel();

                        if(maxPasswordLevel > currentPasswordLevel)
                        {
                            // If no password is stored, or the stored one is below the needed
                            // level, the password window is opened through ExecuteOnUI; otherwise
                            // the stored password is sent to the device.
                            if(passwordService.SecurePassword == null || passwordService.PasswordLevel < maxPasswordLevel)
                            {
                                // you are not allowed to write the value
                                ExecuteOnUI(() =>
                                {
                                    requestService.OpenWindow(WindowDescriptors.PasswordWindow, passwordService);
                                });
                            }
                            else
                            {
                                // you are allowed to write the value
                                passwordService.SendPasswordToDevice();
                            }
                        }
                        // Writing follows both password branches, and also runs when the active
                        // level already suffices.
                        PerformTheActualSave(showSuccessMessage);
                    }
                    else
                    {
                        // With nothing modified, a save that went through a special function and
                        // asks for a success message reports success; every other case shows the
                        // no-changes message.
                        if(IsDataSavedWithSpecialFunction & showSuccessMessage)
                        {
                            OnSaveCompletedSuccessfully();
                        }
                        else 
                        {
                            ShowMessageBox(Messages.NoChangesMadeMessageText, MessageBoxImage.Information);
                        }
                    }
                }
                catch(FormatException formatEx)
                {
                    Log.Error("FormatException while saving parameters.", formatEx);
                    ShowMessageBox(Messages.UnableToSaveParameters, MessageBoxImage.Exclamation);
                }

#region handle exceptions while saving

                catch(Galaxy.Services.Parameters.ParametersSavingException)
                {
                    // Unlike the other handlers here, this one does not log the exception.
                    ShowMessageBox(Messages.UnableToSaveParameters, MessageBoxImage.Exclamation);
                }
                catch(ComDLL.Protocols.Uss.UssException uEx)
                {
                    Log.Error("UssException while saving parameters.", uEx);
                    ShowMessageBox(Messages.UnableToSaveParameters, MessageBoxImage.Exclamation);
                }
                catch(Core.Exceptions.DeviceNotConnectedException devEx)
                {
                    // Connection loss gets its own message, and this handler is checked before the
                    // general business exception handler.
                    Log.Error("Error while saving parameters.", devEx);
                    string message = Messages.ConnectionLostDuringSaveMessage;
                    ShowMessageBox(message, MessageBoxImage.Information);
                }
                catch(Core.Exceptions.BusinessExceptionBase bEx)
                {
                    Log.Error("Error while saving parameters.", bEx);
                    // The shown text comes from the exception manager's translation of the
                    // business exception.
                    ShowMessageBox(exceptionMngr.Translate(bEx), MessageBoxImage.Information);
                }
                catch(TimeoutException tEx)
                {
                    Log.Error("Error while saving parameters.", tEx);
                    ShowMessageBox(Messages.NotSavedParametersMessageText, MessageBoxImage.Information);
                }
                catch(OverflowException oEx)
                {
                    // No message box is shown for this or the disposed-object case. Exception
                    // types not listed here are not caught and leave this method.
                    Log.Error("Error while saving parameters.", oEx);
                    // if the ocurring exception happens, disconnect the device
                    Connection.NotifyDisconnect();
                }
                catch(ObjectDisposedException odEx)
                {
                    Log.Error("Error while saving parameters.", odEx);
                    // if the ocurring exception happens, disconnect the device
                    Connection.NotifyDisconnect();
                }
#endregion
            }
            else
            {
                // Validation errors reported by the view stop the save before any parameter is
                // written.
                ShowMessageBox(Messages.CorrectErrorsMessageText, MessageBoxImage.Exclamation);
            }
        }

        protected void OnSaveCompletedSuccessfully()
        {
            string message = string.Empty;
            if(!WritingOrPasswordExceptionCaught)
            {
                message = Messages.SavedParametersMessageText;
            }
            else
            {
                string faultParameters = string.Empty;
                // Each fault is appended as " [PNU,Index] ". For example, PNU 100 index 0 and PNU
                // 200 index 2 give " [100,0]  [200,2] ", which is inserted into the
                // could-not-write message.
                foreach(var fp in Faults)
                {
                    faultParameters += String.Format(" [{0},{1}] ", fp.PNU, fp.Index);
                }
                message = String.Format(Messages.CouldNotWriteParametersMessage, faultParameters);
            }
            
            var arguments = new MessageBoxArguments(
                    message,
                    AssemblyInformation.ProductName,
                    MessageBoxButton.OK,
                    MessageBoxImage.Information
            );

            requestService.RequestUntypedMessageBox(arguments);
        }

        private void SaveParameter(SavingParameterAdapter parameterToSave)
        {
            // If Save throws, InitialValue is not updated, so the parameter still counts as
            // modified on the next save.
            parameterToSave.Save(Connection.Inverter);
            parameterToSave.InitialValue = parameterToSave.ControlValue;
        }

        private void SaveLTParameters(IList<SavingParameterAdapter> parameters, double parameterCountPercentage)
        {
            // Each parameter adds 95 / count * fraction. Callers pass count / total as the
            // fraction, so every parameter adds 95 / total; for example, 23.75 each when 4
            // parameters are modified.
            foreach(var parameter in parameters)
            {
                SaveParameter(parameter);

                // 95% is allocated for the saving process
                ProgressViewModel.ProgressValue += 95 / (double)parameters.Count * parameterCountPercentage;
            }
            // LT values are persisted once, after every parameter in the group has been written.
            Connection.PersistLTParameters();
        }

        private void SaveSRParameters(IList<SavingParameterAdapter> parameters, double parameterCountPercentage)
        {
            int counterSR = 0;
            // Auto flush is switched off only for two or more parameters; a single parameter is
            // written with the connection's current setting.
            bool areAtLeastTwoParametersToSave = parameters.Count > 1;
            if(areAtLeastTwoParametersToSave)
            {
                Connection.DisableSRAutoFlush();
            }
            foreach(var parameter in parameters)
            {
                // Auto flush is switched back on just before the last parameter, so the final
                // write goes out with flushing enabled. With 3 parameters, counters 0 and 1 write
                // without flushing, and counter 2 re-enables it first.
                if(areAtLeastTwoParametersToSave && counterSR == parameters.Count - 1)
                {
                    Connection.EnableSRAutoFlush();
                }

                SaveParameter(parameter);

                counterSR++;

                // 95% is allocated for the saving process
                ProgressViewModel.ProgressValue += 95 / (double)parameters.Count * parameterCountPercentage;
            }
        }

        private void PerformTheActualSave(bool showSuccessMessage)
        {
            ProgressViewModel.ProgressValue = 0.0;

            var parametersInSR = ParametersModified.Where(p => p.StoredTo == DeviceParameters.Location.SR).ToList();
            var parametersInLT = ParametersModified.Where(p => p.StoredTo == DeviceParameters.Location.LT).ToList();
            // Parameters stored to neither SR nor LT go through the SR path, but only when their
            // device parameter is flagged storable. The rest are not written and stay modified.
            var otherParameters = ParametersModified.Where(p => p.StoredTo != DeviceParameters.Location.LT && p.StoredTo != DeviceParameters.Location.SR);
            var savableParameters = otherParameters.Where(q => q.Parameter != null && q.Parameter.Parameter != null && q.Parameter.Parameter.Flags.IsStorable);
            List<SavingParameterAdapter> SRstorableParameters = new List<SavingParameterAdapter>();
            if(savableParameters != null && savableParameters.Any())
            {
                SRstorableParameters = savableParameters.ToList();
            }

            double numberOfParametersInSR = parametersInSR.Count;
            double numberOfParametersInLT = parametersInLT.Count;
            // The total counts every modified parameter, skipped ones included, so each group's
            // fraction is its share of that total.
            int totalNrOfParameters = ParametersModified.Count;
            if(SRstorableParameters.Count > 0)
            {
                SaveSRParameters(SRstorableParameters, SRstorableParameters.Count / (double)totalNrOfParameters);
            }

            if(parametersInSR.Count > 0)
            {
                SaveSRParameters(parametersInSR, numberOfParametersInSR / (double)totalNrOfParameters);
            }
            
            if(parametersInLT.Count > 0)
            {
                SaveLTParameters(parametersInLT, numberOfParametersInLT / (double)totalNrOfParameters);
            }

            // The last 5 completes the bar. When every modified parameter belongs to a saved
            // group, the groups add up to 95; for example, 3 SR and 1 LT out of 4 give 71.25 +
            // 23.75 + 5 = 100.
            ProgressViewModel.ProgressValue += 5;
            lastSaveSucceeded = true;

            if(showSuccessMessage)
            {
                OnSaveCompletedSuccessfully();
            }
        }

        private void OnSaveViewAndClose()
        {
            // An unmodified view closes at once. Otherwise CloseWindow is passed as the callback
            // that OnSaveView runs when the save task completes.
            if(IsModified)
            {
                OnSaveView(CloseWindow);
            }
            else
            {
                CloseWindow();
            }
        }

        private void CloseWindow()
        {
            // Closing reuses the cancel command.
            CancelCommand.Execute(null);
        }

        private void OpenPasswordWindow()
        {
            requestService.OpenWindow(WindowDescriptors.PasswordWindow, passwordService);
        }

        #endregion Methods
    }
}
