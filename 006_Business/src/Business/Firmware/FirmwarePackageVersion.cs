using System.Text.RegularExpressions;
using BriraDex.Constants;
using BriraDex.Entities;
using InverterConfig.Core.Exceptions;

namespace InverterConfig.Core.Firmware
{
    public class FirmwarePackageVersion : FirmwareVersion
    {
        public bool IsCustomized { get; private set; }

        /// <summary>
        /// Returns a customized marker with no version for the customized string; otherwise the
        /// third and fourth dash-separated fields become major and minor.
        /// </summary>
        public static FirmwarePackageVersion GetFirmwareVersionFromFwpString(string fwp)
        {
            if (fwp == CustomizedFwp)
            {
                return new FirmwarePackageVersion { IsCustomized = true };
            }

            var versionRegex = new Regex(SolSRFwPatternString);

            if (!versionRegex.IsMatch(fwp))
            {
                // Strings not matching the pattern throw UnrecognizedFirmwareException.
                throw new UnrecognizedFirmwareException(fwp);
            }

            var fwpCodes = fwp.Split('-');
            var majorVersion = int.Parse(fwpCodes[2]);
            var minorVersion = int.Parse(fwpCodes[3]);
            return new FirmwarePackageVersion { MajorVersion = majorVersion, MinorVersion = minorVersion };
        }
    }
}
