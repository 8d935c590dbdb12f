/*
 * Shows a stored fraction as a percentage from 0 to 100. Values are multiplied by 100 for display
 * and divided by 100 when saved, and subclasses change the limits or the conversion.
 */
using ComDLL.Device;
using Galaxy.Services.Parameters;

namespace InverterConfig.Core.ParameterAdapters
{
    public class PercentParameterAdapter : SavingParameterAdapter
    {
        #region Protected fields

        /// <summary>
        /// The read conversion uses this constant, but Save divides by a literal 100, so the two
        /// must change together.
        /// </summary>
        protected const short MULTIPLICATION_FACTOR = 100;

        #endregion Protected fields

        #region Constructors

        public PercentParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

        public PercentParameterAdapter(ushort parameterNumber) : this(parameterNumber, 0) { }

        #endregion Constructors

        #region Protected methods

        protected override double ConvertParameterValueToControlValue(double factoredValue)
        {
            // Example: a factored 0.85 becomes 85.
            return factoredValue * MULTIPLICATION_FACTOR;
        }

        #endregion Protected methods

        #region Public methods

        public override void Save(IDevice inverter)
        {
            ParameterService service = new ParameterService();
            service.Inverter = inverter;
            // CheckConnectHandlerWhenReading is set on the fresh service before the write. The
            // division undoes the read's multiplication, so 85 is written as 0.85.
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

        public override string MeasurementUnit
        {
            get
            {
                return "%";
            }
        }

        #endregion Public properties
    }
}
