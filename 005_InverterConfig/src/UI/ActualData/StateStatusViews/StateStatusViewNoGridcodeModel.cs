using InverterConfig.Core.ParameterAdapters;
using System.Collections.Generic;

namespace InverterConfig.UI.ActualData.StateStatusViews
{
    /// <summary>
    /// CustomViewModel used when no gridcode is loaded in the inverter.
    /// </summary>
    internal class StateStatusViewNoGridcodeModel : StateStatusViewModelBase
    {
        public StateStatusViewNoGridcodeModel() : base()
        {
        }

        /// <summary>
        /// This view adds no parameters, so nothing is read for it and the callback below has
        /// nothing to show.
        /// </summary>
        public override void AppendParameter(List<IParameterAdapter> inControlsList)
        {
        }

        public override void ParameterUpdatedCallback()
        {
        }
    }
}
