/*
 * Chooses the saving adapter for a parameter id, and for id 1206 also by index. Ids that are not
 * listed fall through to UnknownParameterAdapter.
 */
using InverterConfig.Core.Managers;
using Cureos.Measures.Quantities;

namespace InverterConfig.Core.ParameterAdapters
{
    public static class ParameterAdapterTypes
    {
        #region Public methods

        /// <summary>
        /// The connection is dereferenced only for id 1503; no other id touches it.
        /// </summary>
        public static SavingParameterAdapter GetParameterAdapter(Connection connection, ushort parameterId, ushort index)
        {
            switch (parameterId)
            {
                case 1503:
                    // This case calls the nominal frequency lookup, then breaks out of the switch
                    // to the final return, so id 1503 also gets an UnknownParameterAdapter.
                    NominalValuesManager.GetNominalFrequency(connection.Inverter);
                    break;
                case 420: // configurations general
                    return new UintParameterAdapter(parameterId, index);
                case 390: // Minutes
                case 391: // Seconds
                case 392: // Cycles
                case 451: // Delay
                    return new UshortParameterAdapter(parameterId, index);
                case 901: // Overcurrent protection
                case 903: // Frequency OverProtection max range
                case 905: // Frequency UnderProtection min range
                case 907: // Voltage Over Protection
                case 909: // Voltage protection 2
                case 911: // Voltage Under Protection
                case 913: // Vector surge protection
                    // Example: id 907 gets limits of 0 through 3600 and three decimals from
                    // DisconnectionTimeParameterAdapter.
                    return new DisconnectionTimeParameterAdapter(parameterId, index);
                case 410: // LVRT Tnom
                case 411: // LVRT Tpros
                case 414:
                case 902:
                case 974: // D FRT Impuls
                    // These ids get a range from 0 to the parameter's upper boundary, scaled to
                    // two decimals.
                    return new FaultRideThroughParameterAdapter(parameterId, index);
                case 972:
                case 1205:
                case 1207:
                    return new PercentParameterAdapter(parameterId, index);
                case 1206:
                    // Only indices 0 and 1 get a ReturnFrequencyParameterAdapter. Index 2 or
                    // higher breaks out and reaches the final UnknownParameterAdapter.
                    if (index == 0)
                        return new ReturnFrequencyParameterAdapter(parameterId, index);
                    if (index == 1)
                        return new ReturnFrequencyParameterAdapter(parameterId, index);
                    break;
                case 406: // USS Address
                    return new UssAddressParameterAdapter(parameterId, index);
                case 407: // NumberOfAvailableModbusChannels
                case 473: // RDGradientInPowerReduction
                case 1019: // DryContactsMode
                    return new ByteParameterAdapter(parameterId, index);
                default:
                    return new UnknownParameterAdapter(parameterId, index);
            }

            // This is reached only by cases that break instead of returning: id 1503, and id 1206
            // with an index other than 0 or 1.
            return new UnknownParameterAdapter(parameterId, index);
        }

        #endregion Public methods
    }
}
