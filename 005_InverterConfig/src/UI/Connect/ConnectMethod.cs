/*
 * Pairs a display name with the view model shown when that connection method is chosen.
 */
using System.Runtime.CompilerServices;

namespace InverterConfig.UI.Connect
{
  public class ConnectMethod
  {
    public string ConnectMethodName { get; set; }
    public InverterConfigViewModelBase Content { get; set; }
  }
}
