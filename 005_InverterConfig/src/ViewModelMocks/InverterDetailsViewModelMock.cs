namespace InverterConfig.ViewModelMocks
{
    using InverterConfig.UI.InverterDetails;

    /// <summary>
    /// Fixed sample values, so every field of the details view is filled without a connected
    /// inverter.
    /// </summary>
    public class InverterDetailsViewModelMock : InverterDetailsViewModel
    {
        public InverterDetailsViewModelMock()
        {
            DeviceType = "REFUsol 020K";
            FirmwarePackageVersion = "RFP-802R020-32-11-S";
            SerialNumber = "XX111111";
            CountryName = "Romania";
            NominalVoltage = 398.31d;
            NominalFrequency = 50.01d;
            MacAddress = "7CBD06010008";
        }
    }
}
