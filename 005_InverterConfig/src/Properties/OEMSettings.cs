using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;

namespace InverterConfig.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    public sealed class OEMSettings : ApplicationSettingsBase
    {
        [ApplicationScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("http://127.0.0.1/InverterConfig/appcast.xml")]
        public string AppcastURL => (string)this["AppcastURL"];

        public static OEMSettings Default { get; } = (OEMSettings)Synchronized(new OEMSettings());
    }
}
