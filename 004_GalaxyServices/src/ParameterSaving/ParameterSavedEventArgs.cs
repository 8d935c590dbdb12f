// CONTRACT SURFACE (placeholder), to be completed by issue 4.
using System;

namespace Galaxy.Services.ParameterSaving
{
    public class ParameterSavedEventArgs : EventArgs
    {
    }
}
