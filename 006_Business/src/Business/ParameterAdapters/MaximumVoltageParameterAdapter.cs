/*
 * Shows a stored value multiplied by 100 as a whole number between 100 and 200. Read multiplies by
 * 100, and Save divides by 100 before writing.
 */
using ComDLL.Device;
using Galaxy.Services.Parameters;

namespace InverterConfig.Core.ParameterAdapters
{
    public class MaximumVoltageParameterAdapter : SavingParameterAdapter
    {
        #region Constructors

        public MaximumVoltageParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

        #endregion Constructors

        #region Protected methods

        protected override void Read()
        {
            base.Read();
            // Example: a stored 1.1 shows as 110, and Save writes 110 back as 1.1, so Read and
            // Save must change together.
            ControlValue *= 100;
        }

        #endregion Protected methods

        #region Public methods

        public override void Save(IDevice inverter)
        {
            ParameterService service = new ParameterService();
            service.Inverter = inverter;
            // Sets CheckConnectHandlerWhenReading on the fresh service before writing, as
            // PercentParameterAdapter and MinimumVoltageParameterAdapter also do.
            service.CheckConnectHandlerWhenReading = true;
            service.WriteParameterValue(Parameter, ControlValue / 100);
        }

        public override void SetLimits()
        {
            MinLimit = 100;
            MaxLimit = 200;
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
