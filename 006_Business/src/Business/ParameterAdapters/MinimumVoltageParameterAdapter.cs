/*
 * Shows a stored value multiplied by 100 as a whole number from 0 to 100. Read multiplies by 100,
 * and Save divides by 100 before writing.
 */
using ComDLL.Device;
using Galaxy.Services.Parameters;

namespace InverterConfig.Core.ParameterAdapters
{
    public class MinimumVoltageParameterAdapter : SavingParameterAdapter
    {
        #region Constructors

        public MinimumVoltageParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index)
        {
        }

        #endregion Constructors

        #region Protected methods

        protected override void Read()
        {
            base.Read();
            // Example: a stored 0.9 shows as 90 and is saved back as 0.9, so this factor must stay
            // in step with the division in Save.
            ControlValue *= 100;
        }

        #endregion Protected methods

        #region Public methods

        public override void Save(IDevice inverter)
        {
            ParameterService service = new ParameterService();
            service.Inverter = inverter;
            // The service gets CheckConnectHandlerWhenReading set before the write, the same as in
            // the other ×100 adapters.
            service.CheckConnectHandlerWhenReading = true;
            service.WriteParameterValue(Parameter, ControlValue / 100);
        }

        public override void SetLimits()
        {
            MinLimit = 0;
            MaxLimit = 100;
        }

        #endregion Public methods

        #region Public properties

        public override string FormatString
        {
            get
            {
                return "N0";
            }
        }

        #endregion Public properties
    }

}
