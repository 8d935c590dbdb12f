using System;

namespace InverterConfig.GenerateDeclaration
{
    /// <summary>
    /// Plain data for one declaration. The strings are printed as given, and a null string shows as
    /// empty.
    /// </summary>
    public class DeclarationOfInverterOutputPowerLimitation
    {
        public string? InverterType { get; set; }

        public string? SerialNumber { get; set; }

        /// <summary>
        /// This is printed exactly as stored, so any unit must be part of the text.
        /// </summary>
        public string? MaxAcOutputPower { get; set; }

        public DateTime DateAndTime { get; set; }

        public string? UserName { get; set; }

        public string? CompanyName { get; set; }

        public string? Location { get; set; }
    }
}
