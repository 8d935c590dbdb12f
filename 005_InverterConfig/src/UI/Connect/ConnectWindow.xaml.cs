using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;
using InverterConfig.Converters;
using InverterConfig.CustomMessageBoxes;
using InverterConfig.Helpers;
using Galaxy.Data;
using InverterConfig.Resources;
using System.Windows.Controls.Primitives;
using Galaxy.WPF;
using Galaxy.Extensions;
using InverterConfig.Core.DeviceCapabilities;
using InverterConfig.Core.InverterScan;

namespace InverterConfig.UI.Connect
{
  public partial class ConnectWindow : InverterConfigWindowBase
  {
    /// <summary>
    /// Stays true unless a DoConnect notification closed the window, so any other close sends
    /// CancelConnect in connectWindow_Closed.
    /// </summary>
    private bool doExit = true;

    public ConnectWindow()
    {
      InitializeComponent();
    }

    protected override void NotificationMessageHandler(NotificationMessage<object[]> message)
    {
      base.NotificationMessageHandler(message);

      var notification = message.Notification;

      switch (notification)
      {
        case "DoConnect":
          doExit = false;
          Close();
          break;
        default:
          break;
      }
    }

    private void connectWindow_Closed(object sender, EventArgs e)
    {
      // Handlers are unregistered before settings are saved. The save stores the inverter list,
      // the grid sort order and the chosen connect method.
      UnregisterNotificationHandlers();

      var vm = DataContext as ConnectWindowViewModel;
      if (vm != null) vm.SaveSettings();
      if (doExit)
        new MessageRequestService().LaunchRequest("CancelConnect");
    }

    /// <summary>
    /// Gives Serial, InverterType and IPAddress localized headers, replaces Compatibility with a
    /// sortable template column, and hides Port. Other properties keep their generated column.
    /// </summary>
    private void DataGrid_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
    {
      switch (e.PropertyName)
      {
        case "Serial":
          e.Column.Header = InverterConfig.Resources.ConnectWindow.Serial;
          break;
        case "InverterType":
          e.Column.Header = InverterConfig.Resources.ConnectWindow.InverterType;
          break;
        case "IPAddress":
          e.Column.Header = InverterConfig.Resources.ConnectWindow.IPAddress;
          break;
        case "Compatibility":
          // The template column still sorts by the enum through SortMemberPath. Each cell shows
          // the converted compatibility text as a tooltip while the mouse is over it.
          var col = new DataGridTemplateColumn()
          {
            Header = InverterConfig.Resources.ConnectWindow.Compatibility,
            CellTemplate = (DataTemplate) Resources["compatibilityTemplate"],
            CanUserSort = true,
            SortMemberPath = "Compatibility"
          };
          var innerBinding = new Binding("Compatibility")
          {
            Converter = new CompatibilityConverter()
          };

          var setter = new Setter
          {
            Property = ToolTipProperty,
            Value = innerBinding
          };

          var trigger = new Trigger {Property = IsMouseOverProperty, Value = true};
          trigger.Setters.Add(setter);

          col.CellStyle = new Style(typeof(DataGridCell));
          col.CellStyle.Triggers.Add(trigger);

          e.Column = col;
          break;
        case "Port":
          // Cancelling drops the column, so the port never appears in the grid.
          e.Cancel = true;
          break;
      }
    }

    private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      var vm = DataContext as ConnectWindowViewModel;
      // Compatible rows connect directly, the other two handled values only show a warning owned
      // by this window, and any unhandled value does nothing.
      switch (vm.SelectedInverter.Compatibility)
      {
        case DeviceCompatibility.Compatible:
          vm.ConnectCommand.Execute(null);
          break;
        case DeviceCompatibility.Incompatible:
          OldVersionMessageBoxNoReconnect.Show(window =>
          {
            window.Owner = this;
          }, String.Empty, AssemblyInformation.ProductName,
            MessageBoxButton.OK, MessageBoxImage.Warning);

          break;
        case DeviceCompatibility.FirmwareUpgradeRequired:
          DisplayMessageBox(new MessageBoxArguments(Messages.HardwareNotSupported.SafeFormat(AssemblyInformation.ProductName), AssemblyInformation.ProductName,
                     MessageBoxButton.OK, MessageBoxImage.Warning));
          break;

      }
    }
  }
}
