using System.Linq;
using Galaxy.Entities.Parameters;
using Galaxy.Services.Parameters;
using Galaxy.Constants;
using Galaxy.Extensions;
using ComDLL.Device;


namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    /// A <see cref="SavingParameterAdapter"/> subclass with logic specific to parameters that
    /// correspond to the minimum grid command voltage level to monitor. Such parameter values 
    /// are shown as percentages from 0 to 100, but the value is multiplied with the parameter
    /// decimal factor before being saved in the inverter controller memory and divided with
    /// it after being read from the inverter controller memory.
    /// </summary>
    /// <remarks>
    /// This adapter type is _not_ intended to be used with more than one parameter instance.
    /// </remarks>
    public class MinimumVoltageParameterAdapter : SavingParameterAdapter
    {
        #region Class constructors

        /// <summary>
        /// Construct an instance of the <see cref="MinimumVoltageParameterAdapter"/> class
        /// based on the specified input parameter number.
        /// </summary>
        /// <param name="parameterNumber"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='parameterNumber']"/></param>
        /// <param name="index"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='index']"/></param>
        public MinimumVoltageParameterAdapter(ushort parameterNumber, ushort index)
            : base(parameterNumber, index) 
        {
            // Whole percentages only, because the stored value is rescaled by the decimal factor
            // on every read and save.
            FormatString = "N0";
        }

        #endregion

        #region Virtual method implementations

        /// <summary>
        /// Overridden read method that divides the value read with the parameter
        /// decimal factor.
        /// </summary>
        protected override void Read()
        {
            // The base read has to run first to fill ControlValue, and only then is it rescaled.
            // Reversing the order would scale a stale value.
            base.Read();
            // Dividing by the decimal factor is the inverse of the multiply in Save. For example,
            // with a factor of 10, a stored 500 reads back as 50. A factor of zero would give
            // infinity here.
            double decimalFactor = 1.0f / Parameter.Parameter.DecimalFactor;
            ControlValue = ControlValue * decimalFactor;
        }

        /// <summary>
        /// Overridden save method that multiplies the value with the parameter decimal
        /// factor before writing it to the inverter.
        /// </summary>
        public override void Save(IDevice inverter)
        {
            // A new service is created for each save, bound to the device passed in, so no
            // connection state carries over between saves.
            ParameterService parService = new ParameterService();
            parService.Inverter = inverter;
            parService.CheckConnectHandlerWhenReading = true;
            double decimalFactor = Parameter.Parameter.DecimalFactor;
            // The value is scaled back to stored units before writing. For example, 50 percent
            // with a factor of 10 is written as 500.
            parService.WriteParameterValue(Parameter, ControlValue * decimalFactor);
        }

        /// <summary>
        /// Overridden method to ensure that the limits used for this minimum voltage 
        /// parameter are from 0 to 100%.
        /// </summary>
        public override void SetLimits()
        {
            // The limits apply to the displayed percentage, not the stored value.
            MinLimit = 0.0;
            MaxLimit = 100.0;
        }
        #endregion
    }
}
