// Stand-in for ComDLL, the maker's device-communication library (README, "Stand-ins"):
// parameter descriptions and values.
using System;
using System.Collections.Generic;
using System.Globalization;
using ComDLL.Util;

namespace ComDLL.Parameter
{
    /// <summary>
    /// Keeps the namespace, which parameter adapters import.
    /// </summary>
    public static class ParameterNamespaceAnchor { }
}

namespace ComDLL.Util
{
    using ComDLL.Device.DeviceParameters;

    public static class TypeUtils
    {
        public static Type GetCorrespondingType(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.Byte: return typeof(byte);
                case DataType.Short: return typeof(short);
                case DataType.UShort: return typeof(ushort);
                case DataType.Int: return typeof(int);
                case DataType.UInt: return typeof(uint);
                default: return typeof(float);
            }
        }

        /// <summary>
        /// Converts a value (a boxed number of any type, or a string) to the parameter's own type.
        /// </summary>
        internal static object ToDataType(DataType dataType, object value)
        {
            return Convert.ChangeType(value, GetCorrespondingType(dataType), CultureInfo.InvariantCulture);
        }

        internal static string ToText(object value)
        {
            return value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}

namespace ComDLL.Device.DeviceParameters
{
    public enum DataType : ushort { Byte = 1, Short, UShort, Int, UInt, Float }

    /// <summary>
    /// The device's password levels, numerically equal to SRPasswordLevel.
    /// </summary>
    public enum PasswordLevel { Open = 0, Customer = 10, ServicePartner = 20, Intern = 30, Development = 40 }

    public enum Location { Volatile, SR, LT }

    public class ParameterFlags
    {
        internal ParameterFlags(PasswordLevel passwordLevel, Location location, bool isStorable)
        {
            PasswordLevel = passwordLevel;
            Location = location;
            IsStorable = isStorable;
        }

        public PasswordLevel PasswordLevel { get; }
        public Location Location { get; }
        public bool IsStorable { get; }
        /// <summary>
        /// Actual (volatile) values can be recorded.
        /// </summary>
        public bool IsOsciable => Location == Location.Volatile;
    }

    public class Boundaries
    {
        internal Boundaries(object lowerLimit, object upperLimit)
        {
            LowerLimit = lowerLimit;
            UpperLimit = upperLimit;
        }

        /// <summary>
        /// Boxed in the parameter's own type, like UpperLimit.
        /// </summary>
        public object LowerLimit { get; }
        public object UpperLimit { get; set; }
    }

    /// <summary>
    /// Description of one device parameter, as the device sends it:
    /// "pnu type size level lower upper password location storable name".
    /// </summary>
    public class DeviceParameter
    {
        internal DeviceParameter(string description)
        {
            string[] f = description.Split(' ');
            ParameterNumber = ushort.Parse(f[0], CultureInfo.InvariantCulture);
            DataType = (DataType)Enum.Parse(typeof(DataType), f[1], true);
            ArraySize = ushort.Parse(f[2], CultureInfo.InvariantCulture);
            DecimalFactorLevel = int.Parse(f[3], CultureInfo.InvariantCulture);
            DecimalFactor = Math.Pow(10, DecimalFactorLevel);
            Boundaries = new Boundaries(TypeUtils.ToDataType(DataType, f[4]), TypeUtils.ToDataType(DataType, f[5]));
            Flags = new ParameterFlags((PasswordLevel)int.Parse(f[6], CultureInfo.InvariantCulture), (Location)Enum.Parse(typeof(Location), f[7]), f[8] == "1");
            Name = Description = f[9];
        }

        public ushort ParameterNumber { get; }
        public ushort ArraySize { get; }
        public string Name { get; }
        public string Description { get; }
        public ushort MeasurementUnit { get; }
        public DataType DataType { get; }
        /// <summary>
        /// 10 to the power of DecimalFactorLevel, e.g. 0.01 for level -2.
        /// </summary>
        public double DecimalFactor { get; }
        public int DecimalFactorLevel { get; }
        public ParameterFlags Flags { get; }
        public Boundaries Boundaries { get; }
        /// <summary>
        /// The values ReadParameterInfo read along; a ParameterValue of this description starts
        /// with the value of its index.
        /// </summary>
        internal object[] Values { get; set; }
    }

    /// <summary>
    /// One value (parameter number and index) of a device parameter. Value is boxed in the
    /// parameter's own type once it has been read or written.
    /// </summary>
    public class ParameterValue
    {
        public ParameterValue(DeviceParameter parameter, ushort index) : this(parameter, index, null) { }

        public ParameterValue(DeviceParameter parameter, ushort index, object value)
        {
            Parameter = parameter;
            ParameterNumber = parameter?.ParameterNumber ?? 0;
            Index = index;
            Value = value ?? parameter?.Values?[index];
        }

        public DeviceParameter Parameter { get; }
        public ushort ParameterNumber { get; set; }
        public ushort Index { get; set; }
        public object Value { get; set; }

        public double GetFactoredValue() => GetFactoredValue(Parameter.DecimalFactor);

        public double GetFactoredValue(bool round) => GetFactoredValue(Parameter.DecimalFactor);

        /// <summary>
        /// Value times the factor, e.g. 5000 x 0.01 = 50.00. Decimal arithmetic keeps the result
        /// at the digits the factor gives (and a float at its own 7 digits).
        /// </summary>
        public double GetFactoredValue(double customDecimalFactor)
        {
            return (double)(Convert.ToDecimal(Value, CultureInfo.InvariantCulture) * (decimal)customDecimalFactor);
        }
    }

    public class SimpleParameterValue : ParameterValue
    {
        public SimpleParameterValue(ushort parameterNumber, ushort index) : base(null, index)
        {
            ParameterNumber = parameterNumber;
        }

        internal SimpleParameterValue(DeviceParameter parameter, ushort index) : base(parameter, index) { }
    }

    public class ParameterList : List<ParameterValue>
    {
        public ParameterList() { }

        public ParameterList(IEnumerable<ParameterValue> items) : base(items) { }
    }

    public static class ParameterListExtensions
    {
        /// <summary>
        /// Callers write Count() also where System.Linq is not imported.
        /// </summary>
        public static int Count(this ParameterList list) => list.Count;
    }
}

namespace ComDLL.Device.ParameterOverriding
{
    /// <summary>
    /// A value the device uses in place of the real one until the forced values are purged.
    /// </summary>
    public class ForceParam
    {
        public ForceParam(ushort pnu, ushort id, object value)
        {
            Pnu = pnu;
            Id = id;
            Value = value;
        }

        public ushort Pnu { get; set; }
        public ushort Id { get; set; }
        public object Value { get; set; }
    }
}
