namespace Business.Exceptions
{
    public class AssemblyInformationException : BusinessExceptionBase
    {
        public AssemblyInformationException(string message)
            : base(message)
        {
        }
    }
}
