/*
 * Holds descriptive strings of an inverter (country, device type, firmware package version, serial
 * number and MAC address) as bindable properties on a ReadingViewModel, each raising change
 * notification under its own name when set.
 */
using InverterConfig.Resources;
#region Includes



#endregion

namespace InverterConfig.UI.InverterDetails
{
    public class InverterDetailsViewModel : ReadingViewModel
    {
        #region Attributes

        private string countryName;

        private string deviceType;

        private string firmwarePackageVersion;

        private string serialNumber;

        private string macAddress;

        #endregion

        #region Constructor

        /// <summary>
        /// All five properties start as the localized unknown text, so the view shows that
        /// placeholder until something assigns real values. The text is fetched once here, in the
        /// language active at construction, and is not refreshed by this class afterwards.
        /// </summary>
        public InverterDetailsViewModel()
        {
            DeviceType = InverterConfig.Resources.MainWindow.UnknownText;
            FirmwarePackageVersion = InverterConfig.Resources.MainWindow.UnknownText;
            SerialNumber = InverterConfig.Resources.MainWindow.UnknownText;
            CountryName = InverterConfig.Resources.MainWindow.UnknownText;
            MacAddress = InverterConfig.Resources.MainWindow.UnknownText;
        }

        #endregion

        #region Properties

        public string CountryName
        {
            get
            {
                return countryName;
            }

            set
            {
                countryName = value;
                RaisePropertyChanged("CountryName");
            }
        }

        public string DeviceType
        {
            get
            {
                return deviceType;
            }

            set
            {
                deviceType = value;
                RaisePropertyChanged("DeviceType");
            }
        }

        public string FirmwarePackageVersion
        {
            get
            {
                return firmwarePackageVersion;
            }

            set
            {
                firmwarePackageVersion = value;
                RaisePropertyChanged("FirmwarePackageVersion");
            }
        }

        public string SerialNumber
        {
            get
            {
                return serialNumber;
            }

            set
            {
                serialNumber = value;
                RaisePropertyChanged("SerialNumber");
            }
        }

        public string MacAddress
        {
            get
            {
                return macAddress;
            }

            set
            {
                macAddress = value;
                RaisePropertyChanged("MacAddress");
            }
        }

        #endregion
    }
}
