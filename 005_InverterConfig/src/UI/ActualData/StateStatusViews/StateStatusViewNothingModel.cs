/*
 * Sub view model that StatusViewModel selects by default and for any unmapped operating state: it
 * adds no adapters to the read list and ignores parameter updates.
 */
using System.Collections.Generic;
using InverterConfig.Core.ParameterAdapters;

namespace InverterConfig.UI.ActualData.StateStatusViews
{
    class StateStatusViewNothingModel : StateStatusViewModelBase
    {
        public StateStatusViewNothingModel() : base()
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
