/*
 * Keeps a most-recent-first history of typed IP addresses, capped at MaxItems (5 unless changed).
 * It is seeded from a StringCollection and exported back as one. The constructor makes the newest
 * entry the current address, or an empty string when there is no history.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using Galaxy.Data;
using Galaxy.WPF;
using Galaxy.Extensions;

namespace InverterConfig.UI.Connect
{
  public class HistoryIpViewModel : GalaSoft.MvvmLight.ViewModelBase
  {
    private string ipAddress;
    private ObservableCollection<string> ipHistory;
    private int maxItems = 5;
    private ICommand memorizeCommand;

    public HistoryIpViewModel(StringCollection ips)
    {
      InitHistory(ips);

      var current = IpHistory.FirstOrDefault();
      IpAddress = current ?? string.Empty;
    }


    public string IpAddress
    {
      get { return ipAddress; }
      set
      {
        ipAddress = value;
        RaisePropertyChanged("IpAddress");
      }
    }

    public ObservableCollection<string> IpHistory
    {
      get { return ipHistory; }
      set
      {
        ipHistory = value;
        RaisePropertyChanged("IpHistory");
      }
    }

    public int MaxItems
    {
      get { return maxItems; }
      set
      {
        maxItems = value;
        RaisePropertyChanged("MaxItems");
      }
    }

    public ICommand MemorizeCommand { get { return memorizeCommand ?? (memorizeCommand = new RelayCommand(MemorizeCurrentItem)); } }

    /// <summary>
    /// Blank input is ignored. A known address moves to the front; a new one goes in front after
    /// the oldest entries are trimmed.
    /// </summary>
    private void MemorizeCurrentItem(object arg)
    {
      if (!String.IsNullOrWhiteSpace(IpAddress))
      {
        if (!IpHistory.Contains(IpAddress))
        {
          // Trims until one slot is free. With MaxItems 5 and five entries, one is removed; with
          // MaxItems lowered to 3 and five entries, three are removed, leaving 2 before the
          // insert.
          if (IpHistory.Count >= MaxItems)
            while (IpHistory.Count >= MaxItems)
            {
              IpHistory.RemoveAt(IpHistory.Count - 1);
            }

          IpHistory.Insert(0, IpAddress);
        }
        else
        {
          IpHistory.Remove(IpAddress);
          IpHistory.Insert(0, IpAddress);
        }
      }
    }

    private void InitHistory(StringCollection ips)
    {
      IpHistory = new ObservableCollection<string>();
      if (ips != null)
      {
        foreach (string ip in ips)
        {
          IpHistory.Add(ip);
        }
      }
    }

    public StringCollection GetHistoryAsStringCollection()
    {
      // Copies the entries in list order, newest first.
      var ret = new StringCollection();
      ret.AddRange(IpHistory.ToArray());
      return ret;
    }
  }
}
