namespace Business.Exceptions
{
    public class BusinessConnectException : BusinessException
    {
        public BusinessConnectException(string message)
            : base(message)
        {
        }
    }
}
