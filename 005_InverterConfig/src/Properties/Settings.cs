using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;

namespace InverterConfig.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    public sealed class Settings : ApplicationSettingsBase
    {
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool UseSoftwareRenderingMode
        {
            get => (bool)this["UseSoftwareRenderingMode"];
            set => this["UseSoftwareRenderingMode"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue(@"Images\Logo.png")]
        public string UpdatePicturePath
        {
            get => (string)this["UpdatePicturePath"];
            set => this["UpdatePicturePath"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue(@"Images\Update.ico")]
        public string UpdateIconPath
        {
            get => (string)this["UpdateIconPath"];
            set => this["UpdateIconPath"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool DisableUpdateCheck
        {
            get => (bool)this["DisableUpdateCheck"];
            set => this["DisableUpdateCheck"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("30")]
        public int DaysToKeepLogs
        {
            get => (int)this["DaysToKeepLogs"];
            set => this["DaysToKeepLogs"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("en-US")]
        public string CurrentLanguage
        {
            get => (string)this["CurrentLanguage"];
            set => this["CurrentLanguage"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("1024")]
        public double MainWindowWidth
        {
            get => (double)this["MainWindowWidth"];
            set => this["MainWindowWidth"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("768")]
        public double MainWindowHeight
        {
            get => (double)this["MainWindowHeight"];
            set => this["MainWindowHeight"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public double MainWindowLeftPosition
        {
            get => (double)this["MainWindowLeftPosition"];
            set => this["MainWindowLeftPosition"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public double MainWindowTopPosition
        {
            get => (double)this["MainWindowTopPosition"];
            set => this["MainWindowTopPosition"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool MainWindowMaximized
        {
            get => (bool)this["MainWindowMaximized"];
            set => this["MainWindowMaximized"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int CurrentSelectedActualInverterData
        {
            get => (int)this["CurrentSelectedActualInverterData"];
            set => this["CurrentSelectedActualInverterData"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int SelectedConnectMethodIndex
        {
            get => (int)this["SelectedConnectMethodIndex"];
            set => this["SelectedConnectMethodIndex"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string KnownInverters
        {
            get => (string)this["KnownInverters"];
            set => this["KnownInverters"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string ConnectSortOrder
        {
            get => (string)this["ConnectSortOrder"];
            set => this["ConnectSortOrder"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool UseEthernet
        {
            get => (bool)this["UseEthernet"];
            set => this["UseEthernet"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("57600")]
        public int BaudRate
        {
            get => (int)this["BaudRate"];
            set => this["BaudRate"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("5001")]
        public ushort TcpPort
        {
            get => (ushort)this["TcpPort"];
            set => this["TcpPort"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("COM1")]
        public string ComPort
        {
            get => (string)this["ComPort"];
            set => this["ComPort"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("1")]
        public byte UssAddress
        {
            get => (byte)this["UssAddress"];
            set => this["UssAddress"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("127.0.0.1")]
        public string HostName
        {
            get => (string)this["HostName"];
            set => this["HostName"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        public global::System.Collections.Specialized.StringCollection StartIPHistory
        {
            get => (global::System.Collections.Specialized.StringCollection)this["StartIPHistory"];
            set => this["StartIPHistory"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        public global::System.Collections.Specialized.StringCollection EndIPHistory
        {
            get => (global::System.Collections.Specialized.StringCollection)this["EndIPHistory"];
            set => this["EndIPHistory"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        public global::System.Collections.Specialized.StringCollection NetworkAddressHistory
        {
            get => (global::System.Collections.Specialized.StringCollection)this["NetworkAddressHistory"];
            set => this["NetworkAddressHistory"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        public global::System.Collections.Specialized.StringCollection SubnetMaskHistory
        {
            get => (global::System.Collections.Specialized.StringCollection)this["SubnetMaskHistory"];
            set => this["SubnetMaskHistory"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string SelectedNIC
        {
            get => (string)this["SelectedNIC"];
            set => this["SelectedNIC"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("Metric")]
        public global::InverterConfig.Core.Enums.SystemOfUnits SystemOfUnits
        {
            get => (global::InverterConfig.Core.Enums.SystemOfUnits)this["SystemOfUnits"];
            set => this["SystemOfUnits"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string ExportParameterPath
        {
            get => (string)this["ExportParameterPath"];
            set => this["ExportParameterPath"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("CategoriesDefinition.ipcd")]
        public string ParameterCategoryDefinitionFilePath
        {
            get => (string)this["ParameterCategoryDefinitionFilePath"];
            set => this["ParameterCategoryDefinitionFilePath"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string DefaultImportParameterFileLocation
        {
            get => (string)this["DefaultImportParameterFileLocation"];
            set => this["DefaultImportParameterFileLocation"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string UserNameForDeclaration
        {
            get => (string)this["UserNameForDeclaration"];
            set => this["UserNameForDeclaration"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string CompanyNameForDeclaration
        {
            get => (string)this["CompanyNameForDeclaration"];
            set => this["CompanyNameForDeclaration"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string LocationForDeclaration
        {
            get => (string)this["LocationForDeclaration"];
            set => this["LocationForDeclaration"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool OpenDeclarationAfterGeneration
        {
            get => (bool)this["OpenDeclarationAfterGeneration"];
            set => this["OpenDeclarationAfterGeneration"] = value;
        }

        public static Settings Default { get; } = (Settings)Synchronized(new Settings());
    }
}
