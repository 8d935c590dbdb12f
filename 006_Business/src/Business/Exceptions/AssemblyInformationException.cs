namespace InverterConfig.Core.Exceptions
{
    public class AssemblyInformationException : BusinessExceptionBase
    {
        public AssemblyInformationException(string message)
            : base(message)
        {
        }
    }
}
