/*
 * Backs a window whose only action is a confirmed device reboot. SetUp must supply the connection,
 * password service and reboot service, by position, before RebootCommand is used. RebootCommand
 * asks the user to confirm and, on Yes, passes the reboot to the reboot service along with the
 * reconnect choice and CloseWindow. CloseWindow closes the window through the cancel command, and
 * CloseCommand calls it directly.
 */
#region using

using System.Windows;
using System.Windows.Input;
using InverterConfig.Core;
using InverterConfig.Core.Reboot;
using InverterConfig.Helpers;
using Galaxy.Data;
using Galaxy.Services.PasswordsV3;
using Galaxy.WPF;
using Galaxy.Extensions;

#endregion

namespace InverterConfig.UI.Reboot
{
    public class RebootWindowViewModel : SavingViewModel
    {
        #region Fields

        private RebootService rebootService;
        private bool reconnectAfterReboot;
        private ICommand rebootCommand;
        private ICommand closeCommand;
        #endregion

        #region Constructors

        #endregion
        public RebootWindowViewModel()
        {
        }

        public override void SetUp(object[] args)
        {
            Connection = args[0] as Connection;
            passwordService = args[1] as PasswordService;
            rebootService = args[2] as RebootService;

        }

        #region Properties

        public bool ReconnectAfterReboot
        {
            get { return reconnectAfterReboot; }
            set
            {
                reconnectAfterReboot = value;
                RaisePropertyChanged("ReconnectAfterReboot");
            }
        }

	        #endregion
        public void ReadParameters()
        {
            // Nothing is read for this window; the method only writes a log line.
            Log.Info("There are no parameters to be read in this window! (Reboot-window)");
        }

        #region Public Commands
        public ICommand RebootCommand
        {
            get
            {
                // The command is created on first access, and the same instance is returned
                // afterwards.
                if (rebootCommand == null)
                {
                    rebootCommand = new RelayCommand((param) =>
                    {                        
                        var msgArgs = new MessageBoxArguments(Resources.Default.RebootMessage ,AssemblyInformation.ProductName, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.None);
                        requestService.RequestMessageBox(msgArgs,this);
                        // Result is read straight after the request, so the request must fill it
                        // in before returning. Any answer other than Yes does nothing.
                        if (msgArgs.Result == MessageBoxResult.Yes)
                        {
                            // The second argument is fixed to true here, unlike the RS485 settings
                            // dialog, which passes its reboot-after-save choice.
                            rebootService.Reboot(Connection, true, ReconnectAfterReboot, CloseWindow, string.Format("Reset by {0}", AssemblyInformation.ProductName));
                        }

                    });
                }
                return rebootCommand;
            }
        }

        private void CloseWindow()
        {
            CancelCommand.Execute(null);
        }
        public ICommand CloseCommand
        {
            get
            {
                if (closeCommand == null)
                {
                    closeCommand = new RelayCommand((param) =>
                    {
                        CloseWindow();
                    });
                }
                return closeCommand;
            }
        }
        #endregion
    }
}
