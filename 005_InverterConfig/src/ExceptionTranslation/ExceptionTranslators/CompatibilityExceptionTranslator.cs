using System;
using DeviceCapabilities = InverterConfig.Core.DeviceCapabilities;
using Galaxy.Extensions;
using InverterConfig.Core;
using InverterConfig.Helpers;
using Galaxy.Data;
using InverterConfig.Resources;

namespace InverterConfig.ExceptionTranslation.ExceptionTranslators
{
    internal class CompatibilityExceptionTranslator : IExceptionTranslator
    {
        /// <summary>
        /// The cast assumes the factory matched by name. A different type with the same name would
        /// throw here.
        /// </summary>
        public string Translate(Exception exception)
        {
            string? message = null;
            CompatibilityException compatibilityException = (CompatibilityException)exception;
            // NOT_OK and NOT_SUPPORTED get messages with the product name. Any other compatibility
            // value returns null.
            switch (compatibilityException.Compatibility)
            {
                case DeviceCapabilities.DeviceCompatibility.NOT_OK:
                    message = Messages.OldHardwareVersion.SafeFormat(AssemblyInformation.ProductName) + " http://downloads.example/en/1TL_3TL_Downloads.html";
                    break;
                case DeviceCapabilities.DeviceCompatibility.NOT_SUPPORTED:
                    message = Messages.HardwareNotSupported.SafeFormat(AssemblyInformation.ProductName);
                    break;
            }
            return message;
        }
    }
}
