namespace InverterConfig.UI
{
    using System;

    using Galaxy.WPF;

    /// <summary>
    /// The base window all the other windows inherit from.
    /// </summary>
    public class InverterConfigWindowBase : WindowBase
    {
        public InverterConfigWindowBase()
        {
            Closed += InverterConfigWindowBase_Closed;
        }

        /// <summary>
        /// Puts back the cursor that the window's view model saved in its constructor. DataContexts
        /// of any other type are ignored.
        /// </summary>
        private void InverterConfigWindowBase_Closed(object sender, EventArgs e)
        {
            var parent = DataContext as InverterConfigViewModelBase;
            if (parent != null)
                parent.RestoreCursor();
            
        }
    }
}
