using InverterConfig.Core.Exceptions;
using InverterConfig.Helpers;
using Galaxy.Data;
using System;

namespace InverterConfig.UI.About
{
    public class AboutViewModel : ReadingViewModel
    {
        #region Private Members

        private string companyName;
        private string productVersion;
        private string copyright;
        private string websiteUrl;
        private string websiteName;
        private string productName;
        private string logoPath;

        #endregion

        #region Public Interface

        public AboutViewModel() : base()
        {
        }

        public string WebsiteUrl
        {
            get { return websiteUrl; }
            set
            {
                websiteUrl = value;
                RaisePropertyChanged("WebsiteUrl");
            }
        }

        public string WebsiteName
        {
            get { return websiteName; }
            set
            {
                websiteName = value;
                RaisePropertyChanged("WebsiteName");
            }
        }

        public string LogoPath
        {
            get { return logoPath; }
            set
            {
                logoPath = value;
                RaisePropertyChanged("LogoPath");
            }
        }

        /// <summary>
        /// Business Name, copyright property
        /// </summary>
        public string CompanyName
        {
            get { return companyName; }
            set
            {
                companyName = value;
                RaisePropertyChanged("CompanyName");
            }
        }

        public string ProductVersion
        {
            get { return productVersion; }
            set
            {
                productVersion = value;
                RaisePropertyChanged("ProductVersion");
            }
        }

        public string Copyright
        {
            get { return copyright; }
            set
            {
                copyright = value;
                RaisePropertyChanged("Copyright");
            }
        }

        public string ProductName
        {
            get { return productName; }
            set
            {
                productName = value;
                RaisePropertyChanged("ProductName");
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Assigns the seven properties in order through their setters, so one change notification
        /// fires per property. If reading assembly metadata throws AssemblyInformationException,
        /// the remaining assignments are skipped, and those properties keep their previous values.
        /// </summary>
        public void ReadParameters()
        {
            try
            {
                this.CompanyName = AssemblyInformation.CompanyName;
                this.ProductVersion = AssemblyInformation.ProductVersion;
                // The year part comes from GetYearString, so the range widens on its own as the
                // clock moves past the start year.
                this.Copyright = "Copyright © " + GetYearString() + " Example Power Systems Ltd";
                this.ProductName = AssemblyInformation.ProductName;
                this.WebsiteUrl = "http://www.example-power.example/";
                this.WebsiteName = "http://www.example-power.example/";
                this.LogoPath = @"..\..\Icons\CompanyLogo.jpg";
            }
            catch (AssemblyInformationException ex)
            {
                // The exception is logged and swallowed, so callers get no signal that some
                // properties were left unset.
                Log.Error(ex.Message, ex.InnerException);
            }
        }

        private string GetYearString()
        {
            DateTime now = DateTime.Now;
            int thisYear = 2014;
            // A clock set earlier than the start year also takes this branch, so the range never
            // runs backwards.
            if (now.Year <= thisYear)
            {
                return thisYear.ToString();
            }
            else
            {
                return string.Format("{0} - {1}", thisYear, now.Year);
            }
        }
        #endregion
    }
}
