using System.Collections.Generic;
using System.Windows.Input;
using Galaxy.Services.PasswordsV3;
using Galaxy.WPF;
using GalaSoft.MvvmLight;
using InverterConfig.Core;
using InverterConfig.Core.Enums;
using InverterConfig.Core.Extensions;
using InverterConfig.Core.ParameterAdapters;

namespace InverterConfig.UI.ReactivePower.OperatingModes
{
    /// <summary>
    /// Base class for all operating mode view models.
    /// </summary>
    public abstract class OperatingModeViewModelBase : SavingViewModel
    {
        ReactivePowerMode operatingModeValue;
        bool hasGraph;
        ICommand graphCommand;
        /// <summary>
        /// Set through SetIsSelected; the live-setpoint mode polls the inverter only while this is
        /// true.
        /// </summary>
        protected bool IsSelected;

        /// <summary>
        /// Main constructor.
        /// </summary>
        /// <param name="connection"></param>
        public OperatingModeViewModelBase(Core.Connection connection)
            : base(connection, (PasswordService)null)
        { }

        #region Properties
        /// <summary>
        /// Operating mode value.
        /// </summary>
        public ReactivePowerMode OperatingModeValue
        {
            get { return operatingModeValue; }
            set
            {
                operatingModeValue = value;
                RaisePropertyChanged("OperatingModeValue");
            }
        }

        /// <summary>
        /// Has graph or not.
        /// </summary>
        public bool HasGraph
        {
            get { return hasGraph; }
            set
            {
                hasGraph = value;
                RaisePropertyChanged("HasGraph");
            }
        }

        /// <summary>
        /// Open graph command.
        /// </summary>
        public ICommand GraphCommand
        {
            get
            {
                // Created once on first read, so every binding gets the same command instance.
                if (graphCommand == null)
                {
                    graphCommand = new RelayCommand(param => OpenGraphWindow());
                }
                return graphCommand;
            }
        }

        /// <summary>
        /// Name of the operating mode (in UI).
        /// </summary>
        public string OperatingModeName { get; set; }

        /// <summary>
        /// Does nothing by default; modes with HasGraph set to true override it to open their
        /// graph.
        /// </summary>
        protected virtual void OpenGraphWindow() { }
        #endregion

        /// <summary>
        /// List of controls to be loaded and that will be associated with upper layer content control id.
        /// </summary>
        /// <returns>List of control names with associated id-s</returns>
        public List<IParameterAdapter> GetControlsList()
        {
            // ReadFill must run first so that the returned list holds the parameters of the
            // concrete mode.
            ReadFill();
            return ControlsList;
        }

        /// <summary>
        /// The caller must keep this in step with the selected mode, or live reading starts or
        /// stops at the wrong time.
        /// </summary>
        public void SetIsSelected(bool inIsSelected)
        {
            IsSelected = inIsSelected;
        }
    }
}
