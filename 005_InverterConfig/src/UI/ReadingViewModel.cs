namespace InverterConfig.UI
{
    using System.Collections.Generic;
    using System.Globalization;
    using Core;
    using Core.ParameterAdapters;
    using Core.Entities;
    using Properties;
    using System;

    /// <summary>
    /// Class name: <c>ReadingViewModel</c>
    /// <para/>
    /// Inherits from: <c>ParameterContainerViewModel</c>
    /// <para/>
    /// Summary: Defines and manages any configurable property of the inverter.
    /// </summary>
    public abstract class ReadingViewModel : ParameterContainerViewModel
    {
        private bool isReading;
        private CultureInfo cultureLanguage;

        public ReadingViewModel(Connection connection)
            : base(connection)
        {
            // CreateSpecificCulture throws if the stored language setting is not a valid culture
            // name.
            this.cultureLanguage = CultureInfo.CreateSpecificCulture(Settings.Default.CurrentLanguage);
            this.ProgressViewModel = new ProgressViewModel();
        }

        /// <summary>
        /// Gives a view model without a connection; ReadLoad then passes a null Connection.
        /// </summary>
        public ReadingViewModel()
            : this(null)
        {
        }

        public virtual List<IParameterAdapter> ControlsList { get; set; }
        public ProgressViewModel ProgressViewModel { get; set; }

        public virtual bool IsEnabled
        {
            get { return !this.IsReading; }
        }

        public bool IsReading
        {
            get { return this.isReading; }
            set
            {
                if (this.isReading != value)
                {

                    this.isReading = value;
                    this.RaisePropertyChanged("IsReading");
                    // IsEnabled is derived from IsReading, so both notifications are needed to
                    // refresh bindings.
                    this.RaisePropertyChanged("IsEnabled");
                }
            }
        }

        public virtual CultureInfo CultureLanguage
        {
            get { return this.cultureLanguage; }
            set
            {
                if (this.cultureLanguage != null && this.cultureLanguage.Equals(value))
                {
                    return;
                }

                this.cultureLanguage = value;
                RaisePropertyChanged("CultureLanguage");

                // Errors from the language update are swallowed, so the new culture stays set even
                // if a child fails to update.
                try
                {
                    UpdateLanguageSettings();
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Children read first, then this level in a fixed order: a new empty list, adapters added
        /// in ReadFill, values read in ReadLoad, then ReadFinalize. Overrides of ReadFill must only
        /// add to the list, since ReadLoad reads whatever it holds.
        /// </summary>
        public virtual void ReadParameters()
        {
            this.IsReading = true;

            ReadChildViewModels();

            this.ReadInitialize();
            this.ReadFill();
            this.ReadLoad();
            this.ReadFinalize();

            this.IsReading = false;
        }

        public virtual void RefreshSystemOfUnits()
        {
            //No operation, Override if needed
        }

        protected virtual void ReadFill()
        {
            //No operation, Override if needed
        }

        protected virtual void ReadFinalize()
        {
            //No operation, Override if needed
        }

        protected virtual void ReadInitialize()
        {
            // A new list on every read, so adapters from a previous read are dropped.
            this.ControlsList = new List<IParameterAdapter>();
        }

        protected virtual void ReadLoad()
        {
            this.ControlsList.ReadAll(Connection);
        }

        public override void UpdateLanguageSettings()
        {
            base.UpdateLanguageSettings();

            // Pushes this view model's culture to each child that reads. Those setters then
            // recurse into their own children.
            foreach (var childViewModel in ChildViewModels)
            {
                if (childViewModel is ReadingViewModel)
                {
                    var readingViewModel = childViewModel as ReadingViewModel;
                    readingViewModel.CultureLanguage = CultureLanguage;
                }
            }
        }

        private void ReadChildViewModels()
        {
            foreach (var childViewModel in ChildViewModels)
            {
                if (childViewModel is ReadingViewModel)
                {
                    var readingViewModel = childViewModel as ReadingViewModel;
                    readingViewModel.ReadParameters();

                }
            }
        }
    }
}
