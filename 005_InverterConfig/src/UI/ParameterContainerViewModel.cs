namespace InverterConfig.UI
{
    using System.Collections.Generic;
    using Core;

    /// <summary>
    /// Class name: <c>ParameterContainerViewModel</c>
    /// <para/>
    /// Inherits from: <c>InverterConfigViewModelBase</c>
    /// <para/>
    /// Summary: Holds the parameters from the inverter in a container and will activate view model communication for various workers.
    /// </summary>
    public class ParameterContainerViewModel : InverterConfigViewModelBase
    {
        public ParameterContainerViewModel(Connection connection)
            : base(connection)
        {
            // Starts empty, never null, so derived classes can loop over the children without a
            // check. Subclasses add their own children.
            this.ChildViewModels = new List<ParameterContainerViewModel>();
        }

        protected List<ParameterContainerViewModel> ChildViewModels { get; set; }
    }
}
