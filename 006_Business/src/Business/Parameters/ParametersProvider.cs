namespace InverterConfig.Core.Parameters
{
    /// <summary>
    /// Parameter definitions shared by the program before a device is connected.
    /// </summary>
    public class ParametersProvider
    {
        /// <summary>
        /// Takes the definitions from the common data. The program ships no common data file and
        /// reads no definition from the provider, so there is nothing to take.
        /// </summary>
        public void RefreshParametersFromCommonData()
        {
        }
    }
}
