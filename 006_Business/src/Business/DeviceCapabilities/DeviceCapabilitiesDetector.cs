using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using InverterConfig.Core.Enums;

namespace InverterConfig.Core.DeviceCapabilities
{
    /// <summary>
    /// Derives the capabilities of a device from what it tells about itself: each grid function
    /// its derating configuration names (a FrequencyType name stands for over-frequency power
    /// reduction in that variant), FRT when enabled, the SCB scan when its command is offered, and
    /// customized firmware when the package version is not four dash-separated numbers.
    /// </summary>
    public class DeviceCapabilitiesDetector
    {
        private const string ParticipantScanCommand = "DORBETEC.GAKMANAGER_ParticipantScan_Start";

        private static readonly Regex StandardPackageVersion = new Regex(@"^\d+-\d+-\d+-\d+$");

        private readonly DeviceInformation information;

        public DeviceCapabilitiesDetector(DeviceInformation information)
        {
            this.information = information;
        }

        public DeviceCapabilities Detect()
        {
            var options = new List<GridOptions>();
            var frequencyType = FrequencyType.OverFrequency;
            foreach (string function in information.DeviceDerating)
            {
                if (Enum.IsDefined(typeof(FrequencyType), function))
                {
                    frequencyType = (FrequencyType)Enum.Parse(typeof(FrequencyType), function);
                    options.Add(GridOptions.PowerReductionOverFrequency);
                }
                else if (Enum.IsDefined(typeof(GridOptions), function))
                {
                    options.Add((GridOptions)Enum.Parse(typeof(GridOptions), function));
                }
            }

            if (information.FRTEnabled)
            {
                options.Add(GridOptions.FRT);
            }

            return new DeviceCapabilities
            {
                GridOptions = options.Distinct().ToList(),
                FrequencyType = frequencyType,
                SCBScan = information.Commands.Contains(ParticipantScanCommand),
                CustomizedFirmware = !StandardPackageVersion.IsMatch(information.FirmwarePackageVersion)
            };
        }
    }
}
