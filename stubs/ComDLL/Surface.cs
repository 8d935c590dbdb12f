// CONTRACT SURFACE (placeholder bodies): the public API of the ComDLL stand-in, as shared/gaps/comdll.md Appendix A gives it.
// Replace the bodies with the real implementation; keep the public surface.
// Reference API surface of ComDLL as used by the project code (verified: compiles against all project sources,
// no ComDLL-related compile errors remain). Bodies are placeholders.
using System;
using System.Collections.Generic;

namespace ComDLL.Parameter { /* imported (unused) by ByteParameterAdapter.cs, CharacteristicDegreeParameterAdapter.cs: needs >=1 public type */ public static class ParameterNamespaceAnchor { } }

namespace ComDLL.Util {
  public static class TypeUtils { public static Type GetCorrespondingType(ComDLL.Device.DeviceParameters.DataType dataType) => null; }
}

namespace ComDLL.Connection {
  // type name never written by the project (only 'var conn = ...GetConnection()'); namespace must exist (ScanService imports it)
  public interface IConnection { void Connect(); void Disconnect(); }
}

namespace ComDLL.ConnectionSettings {
  public abstract class ConnectionSettingsBase { public byte UssAddress { get; set; } public bool UseUssProtocol { get; set; } }
  public class EthernetConnectionSettings : ConnectionSettingsBase { public string IpAddress { get; set; } public ushort Port { get; set; } }
  public class SerialConnectionSettings : ConnectionSettingsBase { public string ComPort { get; set; } public System.IO.Ports.Parity Parity { get; set; } public int BaudRate { get; set; } }
}

namespace ComDLL.Protocols.Rtp {
  public class RtpException : Exception { }
  public class RtpProtocol {   // type name never written by the project
    public T CallSpecialFunction<T>(string command, params object[] args) => default(T);
    public object CallSpecialFunctionArray(string command, Type[] resultTypes) => null;
    public string SendRtpCommand(string command) => null;
  }
}

namespace ComDLL.Protocols.Uss { public class UssException : Exception { } }

namespace ComDLL.Device {
  using ComDLL.Device.DeviceParameters;
  using ComDLL.Protocols.Rtp;
  using ComDLL.ConnectionSettings;

  public interface IProtocolManager {
    bool ConnectedState { get; }
    RtpProtocol RtpProtocol { get; }
    Action DisconnectDetectedHandler { get; set; }
    Action ConnectDetectedHandler { get; set; }
    void StartPinging(System.Globalization.CultureInfo culture);
    void StopPinging();
    ComDLL.Connection.IConnection GetConnection();
  }

  public class ConnectionManager {
    public static ConnectionManager Instance => null;
    public IProtocolManager GetProtocolManager(ConnectionSettingsBase settings) => null;
    public IProtocolManager GetProtocolManager(byte ussAddress, string ipAddress, ushort port) => null;
    public IProtocolManager GetProtocolManager(string ipAddress, ushort port) => null;
  }

  public interface IDevice {
    DeviceProperties Properties { get; }
    DeviceParameterCollection Parameters { get; }
    string ReadSrFirmwareVersion();
    void ReadParameterList(ParameterList list);
    void WriteParameterValue(ParameterValue value, int timeoutMs);
  }

  public class Device : IDevice {
    public delegate void ReadingParameterInfoProgress(object sender, int parameterNumber, int total);
    public Device(IProtocolManager protocolManager) { }
    public event ReadingParameterInfoProgress ReadingParametersProgress;
    public DeviceProperties Properties { get; }
    public IProtocolManager ProtocolManager { get; }
    public DeviceParameterCollection Parameters { get; }
    public string CacheFilePath { get; set; }
    public bool Connect(bool b) => true;
    public bool Disconnect() => true;
    public void LoadParameterDescriptions() { }
    public string ReadSrFirmwareVersion() => null;
    public void ReadParameterList(ParameterList list) { }
    public void WriteParameterList(ParameterList list) { }
    public void ReadParameterValue(ParameterValue value) { }
    public void WriteParameterValue(ParameterValue value, int timeoutMs) { }
    public object ReadSimpleParameter(ushort parameterNumber, byte index) => null;
    public List<DeviceError> GetLastErrors(int count) => null;
    public bool IsNotNoCountryAndNoConfigState() => true;
    public void ForceParameter(ushort pnu, ushort id, object value) { }
    public void PurgeForcedParameter() { }
  }

  public class DeviceProperties {   // type name never written
    public string DeviceType { get; } public string SerialNumber { get; } public string MacAddress { get; }
    public FirmwareVersion FirmwareVersion { get; } public string FirmwarePackageVersion { get; }
  }
  public class FirmwareVersion { public string PackageVersion { get; } }   // type name never written

  public class DeviceError {
    public DateTime Date { get; } public int ErrorCode { get; } public string ErrorName { get; }
    public int ErrorType { get; } public int DeviceStateBeforeError { get; } public int ShortValue { get; } public long LongValue { get; }
  }

  public class DeviceParameterCollection {   // type name never written
    public Dictionary<ushort, DeviceParameter> ParametersList { get; }
    public ParameterValue CreateParameterValue(ushort parameterNumber, byte index) => null;
    public ParameterValue GetParameterValue(ushort parameterNumber, ushort index) => null;
    public DeviceParameter ReadParameterInfo(ushort parameterNumber) => null;
  }
}

namespace ComDLL.Device.DeviceParameters {
  public enum DataType { }                                 // name never written
  public enum PasswordLevel { Open }
  public enum Location { Volatile, SR, LT }
  public class ParameterFlags {                            // name never written
    public PasswordLevel PasswordLevel { get; } public Location Location { get; } public bool IsStorable { get; } public bool IsOsciable { get; }
  }
  public class Boundaries { public object LowerLimit { get; } public object UpperLimit { get; set; } }   // name never written
  public class DeviceParameter {
    public ushort ParameterNumber { get; } public ushort ArraySize { get; } public string Name { get; } public string Description { get; }
    public ushort MeasurementUnit { get; } public DataType DataType { get; } public float DecimalFactor { get; } public int DecimalFactorLevel { get; }
    public ParameterFlags Flags { get; } public Boundaries Boundaries { get; }
  }
  public class ParameterValue {
    public ParameterValue(DeviceParameter parameter, ushort index) { }
    public ParameterValue(DeviceParameter parameter, ushort index, object value) { }
    public DeviceParameter Parameter { get; }
    public ushort ParameterNumber { get; }
    public ushort Index { get; }
    public object Value { get; set; }
    public double GetFactoredValue() => 0;
    public double GetFactoredValue(bool b) => 0;
    public double GetFactoredValue(double customDecimalFactor) => 0;
  }
  public class SimpleParameterValue : ParameterValue { public SimpleParameterValue(ushort parameterNumber, ushort index) : base(null, index) { } }
  public class ParameterList : List<ParameterValue> { public ParameterList() { } public ParameterList(IEnumerable<ParameterValue> items) : base(items) { } }
  public static class ParameterListExtensions { public static int Count(this ParameterList list) => list.Count; }   // see note: ManualRestartViewModel has no 'using System.Linq'
}

namespace ComDLL.Device.ParameterOverriding {
  public class ForceParam { public ForceParam(ushort pnu, ushort id, object value) { } public ushort Pnu { get; set; } public ushort Id { get; set; } public object Value { get; set; } }
}
