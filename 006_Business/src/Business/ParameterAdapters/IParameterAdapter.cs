using System.Globalization;

namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    /// Common contract of the parameter adapters that a view model keeps in its ControlsList.
    /// </summary>
    public interface IParameterAdapter
    {
        double ControlValue { get; set; }

        bool IsVisible { get; }

        CultureInfo CultureLanguage { set; }
    }
}
