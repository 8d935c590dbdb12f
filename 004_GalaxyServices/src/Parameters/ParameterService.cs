// CONTRACT SURFACE (placeholder bodies), to be implemented by issue 4.
using System;
using ComDLL.Device;
using ComDLL.Device.DeviceParameters;

namespace Galaxy.Services.Parameters
{
    public class ParameterService
    {
        public IDevice Inverter { get; set; }
        public bool CheckConnectHandlerWhenReading { get; set; }
        public ParameterValue GetParameterValue(ushort parameterNumber, ushort index = 0) => throw new NotImplementedException();
        public double ReadInverterParameter(ushort parameterNumber, ushort index = 0) => throw new NotImplementedException();
        public void WriteParameterValue(ParameterValue parameterValue, double value) => throw new NotImplementedException();
        public void WriteParameterValue(ushort parameterNumber, double value) => throw new NotImplementedException();
        public void WriteParameterValue(ushort parameterNumber, ushort index, double value) => throw new NotImplementedException();
        public void WriteSimpleParameter(ParameterValue parameterValue, double value) => throw new NotImplementedException();
    }

    public class ParametersSavingException : Exception
    {
        public ushort ParameterNumber { get; }
    }
}
