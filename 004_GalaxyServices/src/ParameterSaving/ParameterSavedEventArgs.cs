/*
 * Event data carrying a single ParameterValue for handlers of a parameter-saved event.
 */
using System;
using ComDLL.Device.DeviceParameters;

namespace Galaxy.Services.ParameterSaving
{
    public class ParameterSavedEventArgs : EventArgs
    {
        public ParameterSavedEventArgs(ParameterValue parameterValue)
        {
            ParameterValue = parameterValue;
        }

        public ParameterValue ParameterValue { get; }
    }
}
