using System.IO;

namespace InverterConfig.Constants
{
    public static class GenericConstants
    {
        /// <summary>
        /// Characters a file name may not hold.
        /// </summary>
        public static readonly char[] DefaultFilenameIllegalCharacters = Path.GetInvalidFileNameChars();
    }
}
