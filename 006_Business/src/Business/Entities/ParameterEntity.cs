namespace InverterConfig.Core.Entities
{
    /// <summary>
    /// A parameter (number and index), e.g. one that failed to save.
    /// </summary>
    public class ParameterEntity
    {
        public ushort PNU { get; set; }

        public ushort Index { get; set; }
    }
}
