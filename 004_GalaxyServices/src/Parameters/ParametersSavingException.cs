using System;

namespace Galaxy.Services.Parameters
{
    /// <summary>
    /// Writing parameter ParameterNumber to the device failed; InnerException holds the cause.
    /// </summary>
    public class ParametersSavingException : Exception
    {
        public ParametersSavingException(ushort parameterNumber, Exception innerException)
            : base("Saving parameter " + parameterNumber + " failed.", innerException)
        {
            ParameterNumber = parameterNumber;
        }

        public ushort ParameterNumber { get; }
    }
}
