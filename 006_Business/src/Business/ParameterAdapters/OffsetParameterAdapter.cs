/*
 * Saves a signed offset, written without scaling through WriteSimpleParameter and allowed across
 * the whole Int32 range. Reading and formatting are inherited.
 */
using ComDLL.Device;
using Galaxy.Services.Parameters;
using System;

namespace InverterConfig.Core.ParameterAdapters
{
    public class OffsetParameterAdapter : SavingParameterAdapter
    {
        #region Constructors

        public OffsetParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

        #endregion Constructors

        #region Public methods

        public override void Save(IDevice inverter)
        {
            ParameterService service = new ParameterService();
            service.Inverter = inverter;
            service.CheckConnectHandlerWhenReading = true;
            // ControlValue is written as it is, with no factor or percent conversion, after the
            // service's CheckConnectHandlerWhenReading flag is set.
            service.WriteSimpleParameter(Parameter, ControlValue);
        }

        public override void SetLimits()
        {
            MinLimit = Int32.MinValue;
            MaxLimit = Int32.MaxValue;
        }

        #endregion Public methods
    }
}
