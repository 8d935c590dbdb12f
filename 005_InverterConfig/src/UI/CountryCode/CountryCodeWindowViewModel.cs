#region using
using System.Collections.ObjectModel;
using System.Windows;
using ComDLL.Protocols.Rtp;
using Galaxy.Data;
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.CountryCode;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Core.Reboot;
#endregion

namespace InverterConfig.UI.CountryCode
{
    /// <summary>
    /// Sets the country (parameter 600, index 0) of the inverter to one of the countries the
    /// inverter offers, then restarts the inverter, which takes a new country only on start.
    /// Closed while the inverter still has no country, it sends "NoCountrySet".
    /// </summary>
    public class CountryCodeWindowViewModel : SavingViewModel
    {
        #region Fields

        private RebootService rebootService;
        private CountryEntry selectedCountry;

        #endregion

        public CountryCodeWindowViewModel()
        {
            Countries = new ObservableCollection<CountryEntry>();
        }

        /// <summary>
        /// The expected argument order is connection, password service, reboot service.
        /// </summary>
        public override void SetUp(object[] args)
        {
            Connection = args[0] as Connection;
            passwordService = args[1] as PasswordService;
            rebootService = args[2] as RebootService;
        }

        #region Properties

        public ObservableCollection<CountryEntry> Countries { get; private set; }

        public UshortParameterAdapter CountryCode { get; private set; }

        public CountryEntry SelectedCountry
        {
            get { return selectedCountry; }
            set
            {
                selectedCountry = value;
                if (value != null)
                {
                    CountryCode.ControlValue = value.Id;
                }
                RaisePropertyChanged("SelectedCountry");
            }
        }

        #endregion

        #region Implementation of ReadingViewModel

        /// <summary>
        /// The inverter lists its countries as "&lt;code&gt; &lt;name&gt;".
        /// </summary>
        protected override void ReadFill()
        {
            CountryCode = new UshortParameterAdapter(600, 0);
            ControlsList.Add(CountryCode);

            Countries.Clear();
            try
            {
                var countries = (object[])Connection.Inverter.ProtocolManager.RtpProtocol.CallSpecialFunctionArray("DORBETEC.COUNTRY.GetList", new[] { typeof(string) });
                foreach (string country in countries)
                {
                    var codeAndName = country.Split(new[] { ' ' }, 2);
                    Countries.Add(new CountryEntry { Id = int.Parse(codeAndName[0]), Name = codeAndName[1] });
                }
            }
            catch (RtpException exception)
            {
                // The list stays empty, so nothing can be chosen.
                Log.Error("Unable to read the country list", exception);
            }
        }

        protected override void ReadFinalize()
        {
            selectedCountry = null;
            foreach (var country in Countries)
            {
                if (country.Id == (int)CountryCode.ControlValue)
                {
                    selectedCountry = country;
                }
            }
            RaisePropertyChanged("SelectedCountry");
        }

        #endregion

        #region Overrides of SavingViewModel

        protected override void OnSaveView(System.Action callback, bool showSuccessMessage = true)
        {
            base.OnSaveView(Reboot);
        }

        /// <summary>
        /// After a saved country the inverter restarts and the connection is made again.
        /// </summary>
        private void Reboot()
        {
            if (lastSaveSucceeded)
            {
                var msgArgs = new Galaxy.WPF.MessageBoxArguments(Resources.Default.RebootMessage,
                    AssemblyInformation.ProductName, MessageBoxButton.OK, MessageBoxImage.Information);
                requestService.RequestMessageBox(msgArgs, this);
                rebootService.Reboot(Connection, true, true, () => CancelCommand.Execute(null),
                    string.Format("Reset by {0}", AssemblyInformation.ProductName));
            }
        }

        /// <summary>
        /// Runs when the window closes: an inverter left without a country can't be worked with.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

            if (!lastSaveSucceeded && CountryCode != null && CountryCode.InitialValue == 0)
            {
                requestService.LaunchRequest("NoCountrySet");
            }
        }

        #endregion
    }
}
