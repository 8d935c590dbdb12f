using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using ComDLL.ConnectionSettings;
using ComDLL.Device;
using ComDLL.Protocols.Rtp;
using ComDLL.Protocols.Uss;
using log4net;

namespace InverterConfig.Core
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    public sealed class BusinessSettings : ApplicationSettingsBase
    {
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool UseStandardProtocol
        {
            get => (bool)this["UseStandardProtocol"];
            set => this["UseStandardProtocol"] = value;
        }

        public static BusinessSettings Default { get; } = (BusinessSettings)Synchronized(new BusinessSettings());
    }
}
