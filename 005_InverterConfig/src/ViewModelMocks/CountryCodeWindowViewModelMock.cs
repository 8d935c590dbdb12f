namespace InverterConfig.ViewModelMocks
{
    using InverterConfig.Core.CountryCode;
    using InverterConfig.UI.CountryCode;

    /// <summary>
    /// Sample data only: the list is replaced with three fixed entries, and no device is needed.
    /// </summary>
    public class CountryCodeWindowViewModelMock : CountryCodeWindowViewModel
    {
        public CountryCodeWindowViewModelMock()
        {
            // Clear first so only these three entries show, whatever the base class loaded.
            this.Countries.Clear();

            this.Countries.Add(new CountryEntry { Id = 1, Name = "Belgium" });
            this.Countries.Add(new CountryEntry { Id = 2, Name = "Burkina Faso" });
            this.Countries.Add(new CountryEntry { Id = 3, Name = "Watchamcallit long country name" });

            RaisePropertyChanged("IsEnabled");
        }
    }
}
