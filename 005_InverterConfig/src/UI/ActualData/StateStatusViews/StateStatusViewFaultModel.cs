/*
 * Serves the fault state with a view model that adds no parameters to the read list and does
 * nothing when reading completes, so it exposes no bound data.
 */
using InverterConfig.Core.ParameterAdapters;
using System.Collections.Generic;

namespace InverterConfig.UI.ActualData.StateStatusViews
{
    /// <summary>
    /// CustomViewModel used when a fault occurs
    /// </summary>
    internal class StateStatusViewFaultModel : StateStatusViewModelBase
    {
        public StateStatusViewFaultModel() : base()
        {
        }

        public override void AppendParameter(List<IParameterAdapter> inControlsList)
        {
        }

        public override void ParameterUpdatedCallback()
        {
        }
    }
}
