/*
 * Runs the main application window. At construction it restores its size and position from stored
 * settings, once loaded it takes its view model from the data context, and when closing it writes
 * the settings back. Messenger notifications reaching the base window's handlers are dispatched by
 * name to show errors, reset the tab selection, hide or close the window, start a connection or
 * report a lost link. Handlers that can be reached off the UI thread re-post themselves to a
 * dispatcher before touching controls. The view model field stays null until Loaded runs, so the
 * handlers that use it depend on that order.
 */
namespace InverterConfig.UI.MainWindow
{
  using System;
  using System.Windows;
  using System.Windows.Controls;
  using Galaxy.WPF;
  using GalaSoft.MvvmLight.Messaging;
  using Galaxy.Data;
  using global::InverterConfig.Helpers;
  using global::InverterConfig.Properties;
  using global::InverterConfig.Resources;
  using global::InverterConfig.UI.ActualData;
  using global::InverterConfig.UI.Connect;
  using global::InverterConfig.CustomMessageBoxes;

  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public partial class MainWindow : InverterConfigWindowBase
  {
    /// <summary>
    /// Null until MainWindow_Loaded assigns it from the DataContext; OnClosingApplication is the
    /// only member that checks it for null.
    /// </summary>
    private MainWindowViewModel viewModel;

    public MainWindowViewModel GetViewModel()
    {
      return this.viewModel;
    }

    public MainWindow()
    {
      this.InitializeComponent();
      // Called after InitializeComponent, so the width, height and location read from settings are
      // applied after the markup has loaded.
      this.InitializeWindowSize();

      WindowBase.Log.Debug("Main window created");
    }

    public void ActualInverterDataCb_DropDownClosed(object sender, EventArgs e)
    {
      // Expects the combo box items to be ActualDataViewModelBase instances and an item to be
      // selected when the drop-down closes.
      var cb = (ComboBox)sender;

      var dataItem = (ActualDataViewModelBase)cb.SelectedItem;
      dataItem.OnSelection();

      // Triggered after OnSelection, so the worker starts only once the chosen item has handled
      // its selection.
      this.TriggerActualDataWorker();
    }

    public void TriggerActualDataWorker()
    {
      // Relies on MainWindow_Loaded having set viewModel.
      this.viewModel.TheActualInverterDataViewModel.TriggerDataWorker();
    }

    /// <summary>
    /// Handles both custom message box commands <see cref="WindowBase.ShowMessageBox"/> and various other commands for the main window.
    /// </summary>
    /// <param name="message">
    /// Notification message with the command arguments
    /// </param>
    protected override void NotificationMessageHandler(NotificationMessage<object[]> message)
    {
      // The base class handles its own message-box commands first; names not matched below fall
      // through this switch with no effect.
      base.NotificationMessageHandler(message);

      switch (message.Notification)
      {
        case "ShowDisconnectingErrorMessage":
          // Content carries the text in element 0 and a MessageBoxImage in element 1, which is the
          // layout ShowError reads.
          this.ShowError(message.Content);
          break;
        case "MoveSelectedTabItem":
          this.MoveSelectedTabItem();
          break;
        case "HideMainWindow":
          // Hides rather than closes, so a later DoConnect notification can bring the same window
          // back with Show.
          this.Hide();
          break;
        case "ConnectionLost":
          this.ConnectionLostHandler();
          break;
        case "CancelConnect":
          this.Close();
          break;
        case "DoConnect":
          this.DoConnectHandler();
          break;
        case "OldDevice":
          // The dialog needs the UI thread and the notification may arrive on another thread; the
          // synchronous Invoke makes the sender wait until the user answers.
          Application.Current.Dispatcher.Invoke(
                  new Action(() =>
                  {
                    // Owner is set through the callback so the dialog belongs to this window; Yes
                    // opens a new connection and any other answer closes the window.
                    var result = OldVersionMessageBox.Show(
                            messageBoxWindow => messageBoxWindow.Owner = this,
                            string.Empty,
                            AssemblyInformation.ProductName,
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Exclamation,
                            MessageBoxResult.Yes,
                            MessageBoxOptions.None);

                    if (result == MessageBoxResult.Yes)
                    {
                      this.viewModel.OpenNewConnection();
                    }
                    else
                    {
                      this.Close();
                    }
                  }));
          break;
      }
    }

    /// <summary>
    /// Handles all RequestMessageBox messages.
    /// <para>Overrides base <see cref="WindowBase.MessageBoxHandler"/>,
    /// because the MainWindow supports special subscriptions with senders in other applicaiton layers.</para>
    /// </summary>
    /// <param name="message">
    /// Notification message with <see cref="MessageBoxArguments"/>
    /// </param>
    protected override void MessageBoxHandler(NotificationMessage<MessageBoxArguments> message)
    {
      // Messages with a sender go to the base handler and its sender-based subscriptions, while
      // sender-less RequestMessageBox messages are shown here directly; the two conditions exclude
      // each other, so no message is shown twice.
      if (message.Sender != null)
      {
        base.MessageBoxHandler(message);
      }

      if (message.Notification == "RequestMessageBox" && message.Sender == null)
      {
        this.DisplayMessageBox(message.Content);
      }
    }

    /// <summary>
    /// Closes and saves the position and size of the window
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event args</param>
    private void OnClosingApplication(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // If the window closes before Loaded assigned the view model, nothing is saved, stopped or
      // disconnected.
      if (this.viewModel != null)
      {
        // Stored before SavePosition, whose Settings.Default.Save call persists it together with
        // the window geometry.
        Settings.Default.CurrentSelectedActualInverterData = this.viewModel.TheActualInverterDataViewModel.SelectedDataIndex;
        this.SavePosition();
        // Monitoring is stopped first; the inverter is then disconnected only if a connection
        // exists and reports being connected.
        this.viewModel.StopMonitoring();

        if (this.viewModel.Connection != null && this.viewModel.Connection.IsApplicationConnectedToInverter)
        {
          this.viewModel.DisconnectIfConnected();
        }
      }
    }

    /// <summary>
    /// Method for the main window (application) loaded event
    /// </summary>
    /// <param name="sender">
    /// Object sender - Main window
    /// </param>
    /// <param name="e">
    /// RoutedEventArgs e - Main window
    /// </param>
    private void MainWindow_Loaded(object sender, RoutedEventArgs e)
    {
      this.viewModel = this.DataContext as MainWindowViewModel;
      // Restores the actual-data index saved by OnClosingApplication in the previous session.
      this.viewModel.TheActualInverterDataViewModel.SelectedDataIndex = Settings.Default.CurrentSelectedActualInverterData;
      // Registers GiveMaintabFocus as the callback for a successful connection.
      this.viewModel.setCallbackConnectionSuccess(this.GiveMaintabFocus);
    }

    private void MoveSelectedTabItem()
    {
      // When called from another thread, the method re-invokes itself synchronously on the
      // window's dispatcher and returns, so the tab control is touched only on the UI thread.
      if (!this.Dispatcher.CheckAccess())
      {
        this.Dispatcher.Invoke(
            System.Windows.Threading.DispatcherPriority.Normal,
            new System.Windows.Forms.MethodInvoker(() => this.MoveSelectedTabItem()));
        return;
      }

      this.mainTabControl.SelectedIndex = 0;
    }

    protected override void OnSourceInitialized(EventArgs e)
    {
      base.OnSourceInitialized(e);

      // Done here, after the window's native source exists, rather than in the constructor.
      WindowExtensions.DisableMaximizeButton(this);
    }

    /**
     * Initializes the size of the program window
     * based on settings read from stored configuration
     */
    private void InitializeWindowSize()
    {
      this.Width = Settings.Default.MainWindowWidth;
      this.Height = Settings.Default.MainWindowHeight;

      // WPF gives MinWidth and MinHeight precedence over Width and Height, so a stored size below
      // 850 by 600 is shown at the minimum.
      this.MinWidth = 850;
      this.MinHeight = 600;

      // Restore the zoom state
      if (Settings.Default.MainWindowMaximized)
      {
        this.WindowState = WindowState.Maximized;
      }
      else
      {
        // Restore the last saved position
        if (Settings.Default.MainWindowLeftPosition.Equals(0) || Settings.Default.MainWindowTopPosition.Equals(0))
        {
          // A stored left or top of exactly 0 counts as no saved position; because SavePosition
          // writes 0 for negative coordinates, a window saved at Left -20, Top 100 is stored as 0
          // and 100 and reopens centred.
          this.MainWindowName.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
        else
        {
          // Manual is needed for the Left and Top values below to take effect at startup.
          this.WindowStartupLocation = WindowStartupLocation.Manual;
          this.Left = Settings.Default.MainWindowLeftPosition;
          this.Top = Settings.Default.MainWindowTopPosition;
        }
      }
    }

    /// <summary>
    /// Save cordinates and maximized state
    /// </summary>
    private void SavePosition()
    {
      // Maximized stores only the flag and keeps the last saved size and position; Minimized and
      // Normal store the flag, the actual size and the position clamped to zero.
      switch (this.WindowState)
      {
        case WindowState.Maximized:
          Settings.Default.MainWindowMaximized = true;
          break;
        case WindowState.Minimized:
          Settings.Default.MainWindowMaximized = false;
          Settings.Default.MainWindowWidth = this.ActualWidth;
          Settings.Default.MainWindowHeight = this.ActualHeight;

          // in case of weird scenario save zero not negative integer
          if (this.Left < 0)
          {
            Settings.Default.MainWindowLeftPosition = 0;
          }
          else
          {
            Settings.Default.MainWindowLeftPosition = this.Left;
          }
          if (this.Top < 0)
          {
            Settings.Default.MainWindowTopPosition = 0;
          }
          else
          {
            Settings.Default.MainWindowTopPosition = this.Top;
          }
          break;
        case WindowState.Normal:
          Settings.Default.MainWindowMaximized = false;

          // in case of weird scenario save zero not negative integer
          if (this.Left < 0)
          {
            Settings.Default.MainWindowLeftPosition = 0;
          }
          else
          {
            Settings.Default.MainWindowLeftPosition = this.Left;
          }
          if (this.Top < 0)
          {
            Settings.Default.MainWindowTopPosition = 0;
          }
          else
          {
            Settings.Default.MainWindowTopPosition = this.Top;
          }

          // ActualWidth and ActualHeight give the rendered size rather than the requested one.
          Settings.Default.MainWindowWidth = this.ActualWidth;
          Settings.Default.MainWindowHeight = this.ActualHeight;
          break;
        default:
          break;
      }

      try
      {
        // A failing save is logged and swallowed so closing continues; the values already written
        // to Settings.Default stay changed in memory.
        Settings.Default.Save();
      }
      catch (Exception e)
      {
        WindowBase.Log.Error("Unable to save configuration", e);
      }
    }

    /// <summary>
    /// Shows an error
    /// </summary>
    /// <param name="args">
    /// string message
    /// MessageBoxImage error type
    /// </param>
    private void ShowError(object[] args)
    {
      // When called off the UI thread, the method re-posts itself synchronously to the dispatcher
      // and returns.
      if (!this.Dispatcher.CheckAccess())
      {
        this.Dispatcher.Invoke(
            System.Windows.Threading.DispatcherPriority.Normal,
            new System.Windows.Forms.MethodInvoker(() => { this.ShowError(args); }));
        return;
      }

      // Requires a string at index 0 and a MessageBoxImage at index 1; other types throw
      // InvalidCastException, and fewer than two elements throw IndexOutOfRangeException.
      var text = (string)args[0];
      var image = (MessageBoxImage)args[1];

      // For example, text "Timeout" becomes "Timeout", a line break, then the return-to-connect
      // prompt; Yes reconnects and No closes the window.
      var errorMessage = $"{text}{Environment.NewLine}{Messages.ReturnToConnectMessageText}";

      var result = MessageBox.Show(
          this,
          errorMessage,
          AssemblyInformation.ProductName,
          MessageBoxButton.YesNo,
          image);

      if (result == MessageBoxResult.Yes)
      {
        this.viewModel.OpenNewConnection();
      }
      else
      {
        this.Close();
      }
    }

    private void DoConnectHandler()
    {
      // Shows the window again, since HideMainWindow may have hidden it, then sets the flag and
      // initialises the connecting worker before ConnectAndInitialize runs.
      this.Show();
      this.viewModel.NewConnectionInProgress = true;
      this.viewModel.InitConnectingWorker();
      this.viewModel.ConnectAndInitialize();
    }

    private void ConnectionLostHandler()
    {
      if (!this.Dispatcher.CheckAccess())
      {
        // BeginInvoke is asynchronous, so a background caller does not wait for the dialog to be
        // dismissed.
        this.Dispatcher.BeginInvoke(
          new Action(
            () => this.ConnectionLostHandler()));
        return;
      }

      var listOfWindows = Application.Current.Windows;

      // Message box closing
      if (listOfWindows.Count != 1)
      {
        // Whenever the count is not one, every open window except the main window and
        // ConnectWindow instances is closed before the lost-connection notice appears.
        foreach (var window in Application.Current.Windows)
        {
          if (window != Application.Current.MainWindow && !(window is Connect.ConnectWindow))
          {
            ((Window)window).Close();
          }
        }
      }

      // The result is not used, because the dialog only offers OK.
      var result = MessageBox.Show(this, Messages.ConnectionLostMessageText, AssemblyInformation.ProductName, MessageBoxButton.OK, MessageBoxImage.Exclamation);
    }

    private void GiveMaintabFocus()
    {
      // Runs as the connection-success callback registered in MainWindow_Loaded.
      this.mainTabControl.Focus();
    }
  }
}
