using System;
namespace Galaxy.Services.ParameterSaving
{
    /// <summary>
    /// Delegate for parameter save event
    /// </summary>
    public delegate void ParameterSavedEvent(object sender, ParameterSavedEventArgs e);
}
