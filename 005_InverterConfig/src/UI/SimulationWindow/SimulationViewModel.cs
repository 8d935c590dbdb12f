/*
 * Keeps an editable list of ForceParam entries, each holding a number, an id and a value, and
 * sends them to the inverter behind the main window's connection. The force command sends each
 * listed entry in list order. The purge command asks the inverter to drop forced parameters. The
 * list itself is edited by adding zero entries and removing the last entry. SetUp stores the
 * connection passed in args, while the force and purge calls go through the main window view
 * model's Connection.
 */
using Galaxy.WPF;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using ComDLL.Device;
using InverterConfig.UI.MainWindow;
using ComDLL.Device.ParameterOverriding;
using InverterConfig.Core;

namespace InverterConfig.UI.SimulationWindow
{
    public class SimulationViewModel : ReadingViewModel
    {
        #region members

        /// <summary>
        /// Created in the constructor and bound to the grid through AllForceParams.
        /// </summary>
        private ObservableCollection<ForceParam> allForceParams;

        private ICommand forceCommand;
        private ICommand purgeCommand;
        private ICommand addForceParameterCommand;
        private ICommand removeForceParameterCommand;

        #endregion member

        #region getter, setter

        public ObservableCollection<ForceParam> AllForceParams
        {
            get { return allForceParams; }
            set
            {
                allForceParams = value;
                RaisePropertyChanged("AllForceParams");
            }
        }

        #endregion getter, setter

        ///////////////////////////////////////
        // Declarations of Commands
        ///////////////////////////////////////

        public ICommand ForceCommand
        {
            get
            {
                // Like the other commands, it is built on first access and reused; its can-execute
                // predicate always returns true.
                if (forceCommand == null)
                {
                    forceCommand = new RelayCommand(param => { ForceParameters(); }, param => true);
                }
                return forceCommand;
            }
        }

        public ICommand PurgeCommand
        {
            get
            {
                if (purgeCommand == null)
                {
                    purgeCommand = new RelayCommand(param => { PurgeParameters(); }, param => true);
                }
                return purgeCommand;
            }
        }

        public ICommand AddForceParameterCommand
        {
            get
            {
                if (addForceParameterCommand == null)
                {
                    addForceParameterCommand = new RelayCommand(param => { AddForceParameterToGui(); }, param => true);
                }
                return addForceParameterCommand;
            }
        }

        public ICommand RemoveForceParameterCommand
        {
            get
            {
                if (removeForceParameterCommand == null)
                {
                    removeForceParameterCommand = new RelayCommand(param => { RemoveForceParameterToGui(); }, param => true);
                }
                return removeForceParameterCommand;
            }
        }

        //////////////////////////////////////////////
        // Constructor                              //
        //////////////////////////////////////////////

        public SimulationViewModel()
            : base()
        {
            allForceParams = new ObservableCollection<ForceParam>();
        }

        //////////////////////////////////
        // Public methods. 
        //////////////////////////////////

        public override void SetUp(object[] args)
        {
            // args[0] has to be a Connection; any other type leaves Connection null.
            Connection = args[0] as Connection;
        }

        public void ForceParameters()
        {
            // Looked up on every call; the application's main window has to be a MainWindow,
            // otherwise the cast throws.
            MainWindowViewModel theMainView = ((MainWindow.MainWindow)(Application.Current.MainWindow)).GetViewModel();

            // One ForceParameter call per entry. If one call throws, the loop stops, and the
            // entries before it have already been sent.
            foreach (ForceParam forceParam in allForceParams)
            {
                theMainView.Connection.Inverter.ForceParameter(forceParam.Pnu, forceParam.Id, forceParam.Value);
            }
        }

        public void PurgeParameters()
        {
            MainWindowViewModel theMainView = ((MainWindow.MainWindow)(Application.Current.MainWindow)).GetViewModel();

            // A single call made independently of the list contents; the GUI list is kept as it
            // is.
            theMainView.Connection.Inverter.PurgeForcedParameter();
        }

        public void AddForceParameterToGui()
        {
            // Placeholder entry with number, id and value all 0, for the user to edit in the grid.
            ComDLL.Device.ParameterOverriding.ForceParam theForceParam = new ComDLL.Device.ParameterOverriding.ForceParam(0, 0, 0);

            AllForceParams.Add(theForceParam);
        }

        public void RemoveForceParameterToGui()
        {
            // Always removes the last entry, not a selected one, and does nothing when the list is
            // empty.
            int theCount = this.AllForceParams.Count;
            if (theCount > 0)
            {
                this.AllForceParams.RemoveAt(theCount - 1);
            }
        }
    }
}
