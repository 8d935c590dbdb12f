/*
 * Keeps the firmware string exactly as passed in, without checking it. The message is empty and
 * there is no inner exception.
 */
namespace InverterConfig.Core.Exceptions
{
    public class UnrecognizedFirmwareException : BusinessExceptionBase
    {
        public UnrecognizedFirmwareException(string firmwareString)
        {
            this.firmwareString = firmwareString;
        }

        private string firmwareString;



        public string FirmwareString
        {
            get { return firmwareString; }
            set { firmwareString = value; }
        }

    }
}
