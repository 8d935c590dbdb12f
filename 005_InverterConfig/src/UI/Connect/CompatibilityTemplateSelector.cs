/*
 * Picks the cell template for an inverter scan row from its compatibility. Only Compatible gets
 * CompatibleTemplate; Incompatible, any other value, and any item that is not an
 * InverterScanRecord get NotCompatibleTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using InverterConfig.Core.DeviceCapabilities;
using InverterConfig.Core.InverterScan;

namespace InverterConfig.UI.Connect
{
  public class CompatibilityTemplateSelector : DataTemplateSelector
  {
    public DataTemplate CompatibleTemplate { get; set; }
    public DataTemplate NotCompatibleTemplate { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      var iScan = item as InverterScanRecord;
      if (iScan != null)
      {
        switch (iScan.Compatibility)
        {
          case DeviceCompatibility.Incompatible:
            return NotCompatibleTemplate;
          case DeviceCompatibility.Compatible:
            return CompatibleTemplate;
        }
      }

      // Reached for items that are not records and for values such as FirmwareUpgradeRequired that
      // no case handles.
      return NotCompatibleTemplate;
    }
  }
}
