/*
 * Shared base for each group of live readings. It holds the display name, the compatibility range
 * used for filtering, the up-to-date flag the poller waits on, and a once-only gate around filling
 * the control list. ReadFill runs the base fill plus the subclass's ReadFillSpecific and then sets
 * readFillExecuted, which also makes later ReadInitialize calls return early. ReadLoad sizes the
 * columns once, after the fill, until MinWidthIsSet is cleared. A subclass clears readFillExecuted
 * to have its list rebuilt on the next read.
 */
using GalaSoft.MvvmLight;
using InverterConfig.Core;
using InverterConfig.Core.Entities;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Helpers;
using System.Runtime.CompilerServices;
using System.Globalization;
using InverterConfig.Properties;

namespace InverterConfig.UI.ActualData
{
    public abstract class ActualDataViewModelBase : ReadingViewModel
    {
        private string name;

        private bool isDataUptodate;

        private byte compatibleFrom;

        /// <summary>
        /// The 255 initializer is always replaced by the constructor argument.
        /// </summary>
        private byte compatibleTo = 255;

        /// <summary>
        /// This is protected so a subclass such as DCViewModel can clear it and force
        /// ReadInitialize and ReadFill to run again.
        /// </summary>
        protected bool readFillExecuted;

        public ActualDataViewModelBase(Connection connection, byte inCompatibleFrom, byte inCompatibleTo) : base(connection) { 
            
            this.compatibleFrom = inCompatibleFrom;
            this.compatibleTo = inCompatibleTo;
            this.MinWidthIsSet = false;
            this.readFillExecuted = false;
            // The culture comes from the saved language setting; CultureInfo.CreateSpecificCulture
            // throws for a name it does not recognize.
            CultureLanguage = CultureInfo.CreateSpecificCulture(Settings.Default.CurrentLanguage);

        }
      
        public bool MinWidthIsSet { get; set; }
      
        public abstract void OnSelection();

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
                this.RaisePropertyChanged("Name");
            }
        }
        public bool IsDataUptodate
        {
            get
            {
                return this.isDataUptodate;
            }
            set
            {
                this.isDataUptodate = value;
                this.RaisePropertyChanged("IsDataUptodate");
            }
        }
        public byte CompatibleFrom
        {
            get
            {
                return this.compatibleFrom;
            }
        }
        public byte CompatibleTo
        {
            get
            {
                return this.compatibleTo;
            }
        }
        protected override void ReadInitialize()
        {
            if (this.readFillExecuted)
                return;
            base.ReadInitialize();
        }

        protected override void ReadFill()
        {
            if (this.readFillExecuted)
                return;
            base.ReadFill();
            this.ReadFillSpecific();
            this.readFillExecuted = true;
        }

        protected abstract void ReadFillSpecific();

        /// <summary>
        /// The widths are measured from loaded values, so they are computed after base.ReadLoad and
        /// only once ReadFill has run. ActualInverterDataViewModel.StopUpdate clears MinWidthIsSet
        /// so the widths are measured again later.
        /// </summary>
        protected override void ReadLoad()
        {
            base.ReadLoad();
            if (this.MinWidthIsSet)
                return;
            if (this.readFillExecuted)
            {
                this.InitializeColumnWidth();
                this.MinWidthIsSet = true;
            }
        }
        protected abstract void InitializeColumnWidth();

        /// <summary>
        /// By default, a group ignores the compatibility number.
        /// </summary>
        public virtual void SetCompatibilityNumber(byte inCompatibilityNumber)
        {
        }

    }
}
