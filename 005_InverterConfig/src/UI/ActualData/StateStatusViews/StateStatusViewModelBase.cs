using GalaSoft.MvvmLight;
using InverterConfig.Core.ParameterAdapters;
using System.Collections.Generic;

namespace InverterConfig.UI.ActualData.StateStatusViews
{
    /// <summary>
    /// Class to replace PageData. Every custom view in ActualData must have a ViewModel extending this class.
    /// </summary>
    public abstract class StateStatusViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Subclasses add their adapters in AppendParameter and read values only in
        /// ParameterUpdatedCallback, which runs after the whole list has been read.
        /// </summary>
        public StateStatusViewModelBase()
        {
        }

        /// <summary>
        /// Used to add parameters to the page.
        /// </summary>
        /// <param name="inControlsList">List of parameters. Add the parameters the page needs to this list</param>
        public abstract void AppendParameter(List<IParameterAdapter> inControlsList);

        /// <summary>
        /// Called when all parameters are read in. Update the text fields here.
        /// </summary>
        public abstract void ParameterUpdatedCallback();
    }
}
