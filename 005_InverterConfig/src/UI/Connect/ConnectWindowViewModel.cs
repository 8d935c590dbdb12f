/*
 * Drives the connect dialog. It restores previously found inverters and the grid sort order from
 * settings, runs network scans on a background task, and merges each reported inverter into a list
 * shown through a filtered, sorted collection view. The serial and type filters feed one
 * predicate; the serial filter refreshes after a 300 ms pause, while the type filter refreshes at
 * once. SetUp must run before scanning or connecting, since it supplies the Connection and the
 * connect methods. Connecting writes the selected row's address into the Connection and sends a
 * DoConnect request.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Data;
using System.Windows.Input;
using Galaxy.WPF;
using InverterConfig.Core.InverterScan;
using InverterConfig.Core.Serialization;
using InverterConfig.Helpers;
using Galaxy.Data;
using log4net;
using InverterConfig.Properties;
using InverterConfig.Resources;
using ComDLL.ConnectionSettings;
using Galaxy.Services;

namespace InverterConfig.UI.Connect
{
  public class ConnectWindowViewModel : ReadingViewModel
  {
    private readonly ScanService scanService;
    /// <summary>
    /// One-shot debounce timer for SerialFilter. Its Elapsed event runs off the UI thread, hence
    /// the ExecuteOnUI in filterTimer_Elapsed.
    /// </summary>
    private readonly Timer filterTimer;
    private string title = "cc";

    private IList<InverterScanRecord> detectedInverters;
    
    private bool expanderOpen;
    
    private IList<string> inverterTypes;
    
    private string inverterTypeFilter;

    public string WindowTitle
    {
      get { return title; }
      set { title = value; RaisePropertyChanged("WindowTitle");}
    }

    private bool scanRunning;
    
    private ConnectMethod selectedConnectMethod;
    
    private int selectedConnectMethodIndex;
    
    private InverterScanRecord selectedInverter;
    
    private string serialFilter;

    public ConnectWindowViewModel()
    {
      filterTimer = new Timer(300) { AutoReset = false };
      filterTimer.Elapsed += filterTimer_Elapsed;
      scanService = new ScanService();
      scanService.IpScanned += scanService_IpScanned;

      WindowTitle = AssemblyInformation.ProductName + " " + AssemblyInformation.ProductVersion;
      
      InitDetectedInverters();
    }

    /// <summary>
    /// args[0] is expected to be the Core.Connection; its UseRtpOverUss flag is copied to the scan
    /// service's UseUSS.
    /// </summary>
    public override void SetUp(object[] args)
    {
      Connection = args[0] as Core.Connection;
      scanService.UseUSS = Connection.UseRtpOverUss;

      // The order of this list gives meaning to SelectedConnectMethodIndex, which is saved and
      // restored as a plain number: 0 is static IP, 1 a range scan, 2 a subnet scan and 3 a
      // network interface scan.
      ConnectMethods = new List<ConnectMethod>
      {
        new ConnectMethod
        {
          ConnectMethodName = InverterConfig.Resources.ConnectWindow.ConnectMethodStatic,
          Content = new StaticIPViewModel(Connection)
        },
        new ConnectMethod
        {
          ConnectMethodName = InverterConfig.Resources.ConnectWindow.ConnectMethodScanIP,
          Content = new ScanRangeViewModel()
        },
        new ConnectMethod
        {
          ConnectMethodName = InverterConfig.Resources.ConnectWindow.ConnectMethodScanSubnet,
          Content = new ScanSubnetViewModel()
        },
        new ConnectMethod
        {
          ConnectMethodName = InverterConfig.Resources.ConnectWindow.ConnectMethodScanNIC,
          Content = new ScanNetworkInterfaceViewModel()
        },
      };

      SelectedConnectMethodIndex = Settings.Default.SelectedConnectMethodIndex;
    }

    void filterTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
      ExecuteOnUI(() => DetectedInvertersView.Refresh());
    }

    public IList<ConnectMethod> ConnectMethods { get; set; }
    public ICollectionView DetectedInvertersView { get; set; }

    public IList<InverterScanRecord> DetectedInverters
    {
      get { return detectedInverters; }
      set
      {
        detectedInverters = value;
        RaisePropertyChanged("DetectedInverters");
      }
    }

    public bool ExpanderOpen
    {
      get { return expanderOpen; }
      set
      {
        expanderOpen = value;
        RaisePropertyChanged("ExpanderOpen");
      }
    }

    public IList<string> InverterTypes
    {
      get { return inverterTypes; }
      set
      {
        inverterTypes = value;
        RaisePropertyChanged("InverterTypes");
      }
    }

    public string InverterTypeFilter
    {
      get { return inverterTypeFilter; }
      set
      {
        inverterTypeFilter = value;
        RaisePropertyChanged("InverterTypeFilter");

        // Unlike the serial filter, a type change refreshes the view immediately.
        DetectedInvertersView.Refresh();
      }
    }

    public bool ScanRunning
    {
      get { return scanRunning; }
      set
      {
        scanRunning = value;
        RaisePropertyChanged("ScanRunning");
      }
    }

    public ConnectMethod SelectedConnectMethod
    {
      get { return selectedConnectMethod; }
      set
      {
        selectedConnectMethod = value;
        RaisePropertyChanged("SelectedConnectMethod");
      }
    }

    public int SelectedConnectMethodIndex
    {
      get { return selectedConnectMethodIndex; }
      set
      {
        selectedConnectMethodIndex = value;
        RaisePropertyChanged("SelectedConnectMethodIndex");
      }
    }

    public InverterScanRecord SelectedInverter
    {
      get { return selectedInverter; }
      set
      {
        selectedInverter = value;
        RaisePropertyChanged("SelectedInverter");
      }
    }

    public string SerialFilter
    {
      get { return serialFilter; }
      set
      {
        serialFilter = value;
        RaisePropertyChanged("SerialFilter");

        // Setting Interval on a running System.Timers.Timer restarts its countdown, so typing
        // keeps pushing the refresh back. For example, keys pressed 100 ms apart cause one
        // refresh, 300 ms after the last key.
        filterTimer.Interval = 300;
        if (!filterTimer.Enabled)
          filterTimer.Start();
      }
    }

    private ICommand scanCommand;

    public ICommand ScanCommand { get { return scanCommand ?? (scanCommand = new RelayCommand(param => ScanExecute())); } }

    private ICommand connectCommand;

    public ICommand ConnectCommand { get { return connectCommand ?? (connectCommand = new RelayCommand(param => ConnectExecute())); } }

    private ICommand removeSelectedInverterCommand;

    public ICommand RemoveSelectedInverterCommand
    {
      get
      {
        return removeSelectedInverterCommand ?? (removeSelectedInverterCommand = new RelayCommand(param => RemoveSelectedInverterCommandExecute(), RemoveSelectedInverterCanExecute));
      }
    }

    private ICommand clearAllInvertersCommand;

    public ICommand ClearAllInvertersCommand
    {
      get
      {
        return clearAllInvertersCommand ??
               (clearAllInvertersCommand = new RelayCommand(param => ClearAllInvertersExecute(), ClearAllInvertersCanExecute));
      }
    }

    private ICommand filterByTypeCommand;

    public ICommand FilterByTypeCommand
    {
      get { return filterByTypeCommand ?? (filterByTypeCommand = new RelayCommand(param => FilterByTypeExecute(), FilterByTypeCanExecute)); }
    }

    /// <summary>
    /// Called when the window closes. Stores the inverter list, sort order and selected method
    /// index in the user settings, then saves them.
    /// </summary>
    public void SaveSettings()
    {
      var encoder = new ObjectEncoder();
      Settings.Default.KnownInverters = encoder.Base64Encode(DetectedInverters);
      var serializableSortDescriptions = GetSerializableSortDescriptions();
      Settings.Default.ConnectSortOrder = encoder.Base64Encode(serializableSortDescriptions);
      Settings.Default.SelectedConnectMethodIndex = SelectedConnectMethodIndex;
      Settings.Default.Save();
    }

    /// <summary>
    /// Copies the view's current SortDescriptions into SerializableSortDescription objects for
    /// encoding; InitDetectedInverters turns them back into SortDescriptions.
    /// </summary>
    private List<SerializableSortDescription> GetSerializableSortDescriptions()
    {
      return (from sd in DetectedInvertersView.SortDescriptions select new SerializableSortDescription {PropertyName =  sd.PropertyName, Direction = sd.Direction}).ToList();
    }

    /// <summary>
    /// Works as a toggle: with no scan running it validates the settings and starts one, otherwise
    /// it force-stops the running scan.
    /// </summary>
    private void ScanExecute()
    {
      var scanViewModel = SelectedConnectMethod.Content as ScanViewModelBase;

      if (!ScanRunning)
      {
        if (!scanViewModel.Check())
        {
          requestService.RequestMessageBox(new MessageBoxArguments(InverterConfig.Resources.ConnectWindow.ScanSettingsEmpty,
                 AssemblyInformation.ProductName, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation), this);
          return;
        }
        ScanRunning = true;
        ExpanderOpen = true;
        scanViewModel.SaveSettings();
        // Ranges are scanned one after another on a background task, and results arrive through
        // scanService_IpScanned while it runs.
        Task.Factory.StartNew(() =>
        {
          foreach (var ipRange in scanViewModel.GetScanRanges())
          {
            try
            {
              scanService.ScanRange(ipRange.Start, ipRange.End, scanViewModel.Port);
            }
            catch (ArgumentException ex)
            {
              // A bad range is logged and reported, then the loop moves on to the next range.
              Log.Warn(ex);
              ScanRunning = false;
              requestService.RequestMessageBox(new MessageBoxArguments(InverterConfig.Resources.ConnectWindow.ScanSettingsIncorrect,
                      AssemblyInformation.ProductName, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation), this);
            }
          }
        }).ContinueWith(t =>
        {
          // Runs after the task however it ended. It clears the running flag and rebuilds the type
          // list from the inverters found.
          ScanRunning = false;
          UpdateAllInverterTypes();
        });
      }
      else
      {
        scanService.ForceStopScan();
        ScanRunning = false;
      }
    }

    private void ConnectExecute()
    {
      if(SelectedInverter != null)
      {
        SetConnectionSettings();
        // This request name matches the DoConnect notification that ConnectWindow handles by
        // closing without a cancel.
        requestService.LaunchRequest("DoConnect");
      }
    }

    private void RemoveSelectedInverterCommandExecute()
    {
      if (SelectedInverter != null)
      {
          var removedInv = this.SelectedInverter;
          DetectedInverters.Remove(removedInv);
          // The type leaves the filter list only when no remaining inverter has it.
          if (!DetectedInverters.Any(i => i.InverterType == removedInv.InverterType))
              InverterTypes.Remove(removedInv.InverterType);
      }
    }

    private bool RemoveSelectedInverterCanExecute(object obj)
    {
      return SelectedInverter != null;
    }

    private void ClearAllInvertersExecute()
    {
      DetectedInverters.Clear();
      // This also removes the empty entry that UpdateAllInverterTypes adds, until the next
      // rebuild.
      InverterTypes.Clear();
    }

    private bool ClearAllInvertersCanExecute(object obj)
    {
      return DetectedInverters.Count != 0;
    }

    private void FilterByTypeExecute()
    {
      InverterTypeFilter = SelectedInverter.InverterType;
    }

    private bool FilterByTypeCanExecute(object obj)
    {
      return SelectedInverter != null;
    }

    private void InitDetectedInverters()
    {
      var encoded = Settings.Default.KnownInverters;
      // With no saved list this yields an empty ObservableCollection. The later cast for
      // CollectionChanged needs a decoded list to be one as well.
      if (string.IsNullOrWhiteSpace(encoded))
        DetectedInverters = new ObservableCollection<InverterScanRecord>();
      else
      {
        var encoder = new ObjectEncoder();
        DetectedInverters = encoder.Base64Decode<IList<InverterScanRecord>>(encoded);
      }

      UpdateAllInverterTypes();

      if (DetectedInverters.Count > 0)
        ExpanderOpen = true;

      // The default view is shared by every control bound to the same collection, so the filter
      // and sort set here apply to the grid.
      DetectedInvertersView = CollectionViewSource.GetDefaultView(DetectedInverters);
      DetectedInvertersView.Filter = DetectedInvertersFilter;

      // A missing or unreadable saved sort order is only logged, and the grid then starts
      // unsorted.
      try
      {
        var sortOrder = new ObjectEncoder().Base64Decode<List<SerializableSortDescription>>(Settings.Default.ConnectSortOrder);
        foreach(var sortDescription in sortOrder)
        {
          DetectedInvertersView.SortDescriptions.Add(new SortDescription {PropertyName = sortDescription.PropertyName, Direction = sortDescription.Direction});
        }

      }
      catch(Exception ex)
      {
        Log.Warn("Error while restoring connect grid sort order", ex);
      }

      ((ObservableCollection<InverterScanRecord>) DetectedInverters).CollectionChanged += DetectedInverters_CollectionChanged;
    }

    private void DetectedInverters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // Refreshing on every change re-applies the filter and sort to added or removed rows.
      if (DetectedInvertersView != null)
      {
        DetectedInvertersView.Refresh();
      }
    }

    private bool DetectedInvertersFilter(object item)
    {
      var iScan = item as InverterScanRecord;
      // An empty or whitespace filter matches every row. The type must match exactly, while the
      // serial only has to contain the text; for example, "12" matches serial "A1234".
      var inverterTypeFilter = string.IsNullOrWhiteSpace(InverterTypeFilter) || iScan.InverterType.Equals(InverterTypeFilter);
      var serialFilter = string.IsNullOrWhiteSpace(SerialFilter) || iScan.Serial.Contains(SerialFilter);

      return inverterTypeFilter && serialFilter;
    }

    private void UpdateAllInverterTypes()
    {
      // Builds the distinct types plus one empty string, sorted so the empty entry comes first.
      // Found types "B", "A", "B" give "", "A", "B", and selecting the empty entry turns the type
      // filter off.
      IList<string> types = (from i in DetectedInverters select i.InverterType).Distinct().ToList();
      types.Add(String.Empty);
      InverterTypes = new ObservableCollection<string>(from str in types orderby str select str);
    }

    private void SetConnectionSettings()
    {
      Connection.CompanyName = AssemblyInformation.CompanyName;
      // The connection always uses the USS protocol with USS address 0, whatever the scan
      // service's UseUSS setting was.
      Connection.ConnectionSettings = new EthernetConnectionSettings
      {
        IpAddress = SelectedInverter.IPAddress, Port = SelectedInverter.Port, UssAddress = 0, UseUssProtocol = true
      };
    }

    private void scanService_IpScanned(object sender, IpScannedEventArgs e)
    {
      // Falls back to the type code when the inverter reports no type name.
      var inv = new InverterScanRecord
      {
        IPAddress = e.ConnectionDetails.IpAddress,
        Port = e.ConnectionDetails.Port,
        Serial = e.InverterInfo.Serial,
        InverterType = string.IsNullOrWhiteSpace(e.InverterInfo.InverterType) ? e.InverterInfo.InverterTypeCode : e.InverterInfo.InverterType,
        Compatibility = e.InverterInfo.Compatibility
      };

      // The lock covers the checks on the list; the add and remove themselves go through
      // ExecuteOnUI.
      lock (this)
      {
        // Contains uses InverterScanRecord's equality. A record equal to one already listed is
        // removed and re-added, so the newer details replace the old ones.
        if (!DetectedInverters.Contains(inv))
        {
            if (!DetectedInverters.Any(i =>  i.Serial == inv.InverterType || i.InverterType == inv.Serial))
            {
                ExecuteOnUI(() => DetectedInverters.Add(inv));
            }
        }
        else //für die überdimensionalen BNPx die lange benötigen wird angezeigt wenn sie fertig sind
        {
          ExecuteOnUI(() =>
          {
            DetectedInverters.Remove(inv);
            DetectedInverters.Add(inv);
          });
        }
      }
    }
  }
}
