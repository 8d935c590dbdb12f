namespace InverterConfig.Core.Exceptions
{
    public class BusinessConnectException : BusinessException
    {
        public BusinessConnectException(string message)
            : base(message)
        {
        }
    }
}
