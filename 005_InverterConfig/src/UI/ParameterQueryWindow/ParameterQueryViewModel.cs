/*
 * Keeps a user-edited table of parameter number and index pairs, reads their current values
 * through the main window's view model, and loads or saves the table as XML parameter list files.
 * Each toolbar command is a lazily created relay command that calls its Do… method. A
 * System.Threading.Timer ticks every second from construction. While monitoring is switched on,
 * each tick starts a background worker that runs DoRefreshCommand with message boxes suppressed.
 * The reads then happen off the UI thread, and only the grid refresh is dispatched back. The table
 * is therefore shared between UI commands and that worker thread.
 */
using Galaxy.WPF;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using ComDLL.Device;
using ComDLL.Device.DeviceParameters;
using InverterConfig.Core;
using InverterConfig.UI.ParameterQuery.plstXml;
using System.Xml.Serialization;
using InverterConfig.UI.MainWindow;
using System.Windows.Forms;
using InverterConfig.Helpers;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;

namespace InverterConfig.UI.ParameterQueryWindow
{
    public class ParameterQueryViewModel : ReadingViewModel
    {
        #region members

        /// <summary>
        /// Starts true, so nothing is read cyclically until DoMonitorCommand toggles it;
        /// timerTriggered checks it on every tick.
        /// </summary>
        private bool isBGWorkerDisabled = true;
        private ICommand openCommand;
        private ICommand saveCommand;
        private ICommand refreshCommand;
        private ICommand writeCommand;
        private ICommand readCommand;
        private ICommand monitorCommand;
        private ICommand addCommand;
        private ICommand deleteCommand;
        private ICommand helpCommand;

        /// <summary>
        /// Runs cyclicRead. The IsBusy check in timerTriggered means a read slower than one second
        /// skips ticks rather than stacking up.
        /// </summary>
        private BackgroundWorker cyclicParameterReader;
        /// <summary>
        /// Created in initTimer and kept in this field so the timer stays referenced; its callback
        /// runs on a thread-pool thread.
        /// </summary>
        private System.Threading.Timer timerTriggerCyclicParameterRead;

        /// <summary>
        /// Looked up once in the constructor. Used both to read values and to fetch parameter
        /// metadata when saving.
        /// </summary>
        private MainWindowViewModel mainView;

        //GUI
        ObservableCollection<SimpleParameterValue> allQueryParams;
        private int dataGridQueryParamsSelectedIndex;
        private SimpleParameterValue dataGridQueryParamsSelectedItem;
        // icon changes depending on cyclic reading activated
        private BitmapImage cyclicReadingIcon;

        #endregion member

        #region public
        public ICommand OpenCommand
        {
            get
            {
                // Like every command here, it is built on first access and reused; its can-execute
                // predicate always returns true.
                if (openCommand == null)
                {
                    openCommand = new RelayCommand(param => { this.DoOpenCommand(); }, param => true);
                }
                return openCommand;
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    saveCommand = new RelayCommand(param => { this.DoSaveCommand(); }, param => true);
                }
                return saveCommand;
            }
        }

        public ICommand RefreshCommand
        {
            get
            {
                if (refreshCommand == null)
                {
                    refreshCommand = new RelayCommand(param => { this.DoRefreshCommand(); }, param => true);
                }
                return refreshCommand;
            }
        }

        public ICommand WriteCommand
        {
            get
            {
                if (writeCommand == null)
                {
                    writeCommand = new RelayCommand(param => { this.DoWriteCommand(); }, param => true);
                }
                return writeCommand;
            }
        }

        public ICommand ReadCommand
        {
            get
            {
                if (readCommand == null)
                {
                    readCommand = new RelayCommand(param => { this.DoReadCommand(); }, param => true);
                }
                return readCommand;
            }
        }

        public ICommand MonitorCommand
        {
            get
            {
                if (monitorCommand == null)
                {
                    monitorCommand = new RelayCommand(param => { this.DoMonitorCommand(); }, param => true);
                }
                return monitorCommand;
            }
        }

        public ICommand AddCommand
        {
            get
            {
                if (addCommand == null)
                {
                    addCommand = new RelayCommand(param => { this.DoAddCommand(); }, param => true);
                }
                return addCommand;
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                if (deleteCommand == null)
                {
                    deleteCommand = new RelayCommand(param => { this.DoDeleteCommand(); }, param => true);
                }
                return deleteCommand;
            }
        }

        public ICommand HelpCommand
        {
            get
            {
                if (helpCommand == null)
                {
                    helpCommand = new RelayCommand(param => { this.DoHelpCommand(); }, param => true);
                }
                return helpCommand;
            }
        }

        /// <summary>
        /// ViewSource is used by the view to bind itself in order to get notified
        /// by ObservableCollection events (= adding, removing parameters)
        /// </summary>
        public CollectionViewSource ViewSource { get; set; }

        /// <summary>
        /// The setter notifies the view. ViewSource.Source is assigned only in the constructor.
        /// </summary>
        public ObservableCollection<SimpleParameterValue> AllQueryParams
        {
            get { return allQueryParams; }
            set
            {
                allQueryParams = value;
                RaisePropertyChanged("AllQueryParams");
            }
        }

        public int DataGridQueryParamsSelectedIndex
        {
            get
            {
                return dataGridQueryParamsSelectedIndex;
            }
            set
            {
                dataGridQueryParamsSelectedIndex = value;
                RaisePropertyChanged("DataGridQueryParamsSelectedIndex");
            }
        }

        /// <summary>
        /// Read by timerTriggered on the timer thread and flipped by DoMonitorCommand.
        /// </summary>
        public bool IsBGWorkerDisabled
        {
            get { return isBGWorkerDisabled; }
            set
            {
                isBGWorkerDisabled = value;
                RaisePropertyChanged("IsBGWorkerDisabled");
            }
        }

        public SimpleParameterValue DataGridQueryParamsSelectedItem
        {
            get
            {
                return dataGridQueryParamsSelectedItem;
            }
            set
            {
                dataGridQueryParamsSelectedItem = value;
                RaisePropertyChanged("DataGridQueryParamsSelectedItem");
            }
        }

        public BitmapImage CyclicReadingIcon
        {
            get { return cyclicReadingIcon; }
            set
            {
                cyclicReadingIcon = value;
                RaisePropertyChanged("CyclicReadingIcon");
            }
        }
        #endregion

        //////////////////////////////////////////////
        // Constructor                              //
        //////////////////////////////////////////////
        #region public

        public ParameterQueryViewModel()
            : base()
        {
            // monitoring parameters
            allQueryParams = new ObservableCollection<SimpleParameterValue>();
            // since we cannot bind directly to the ObservableCollection in the view
            // we need to store it in a CollectionViewSource and use it for bindings
            ViewSource = new CollectionViewSource();
            // ViewSource wraps the same collection instance, so rows added or removed through
            // AllQueryParams appear in the bound view.
            ViewSource.Source = allQueryParams;

            // The worker must exist before the timer starts, because the timer's due time is 0 and
            // its callback touches cyclicParameterReader at once.
            initBackgroundWorker();
            initTimer();

            // Requires the application's main window to be a MainWindow when this view model is
            // constructed; otherwise the cast throws.
            mainView = ((MainWindow.MainWindow)(Application.Current.MainWindow)).GetViewModel();

            Uri theStartCyclicReadIconUri = new Uri(@"../../Icons/ParameterQuery/StartCyclicRead.png", UriKind.Relative);
            // The initial icon matches the disabled state, in which the button offers to start
            // reading.
            this.CyclicReadingIcon = new BitmapImage(theStartCyclicReadIconUri);
        }

        public void initBackgroundWorker()
        {
            cyclicParameterReader = new BackgroundWorker();
            cyclicParameterReader.WorkerSupportsCancellation = true;
            cyclicParameterReader.DoWork += cyclicRead;
        }

        public void initTimer()
        {
            int TIMER_TRIGGER_TIME_IN_MS = 1000;
            // Due time 0 and period 1000 ms: the first tick fires immediately, then one every
            // second.
            timerTriggerCyclicParameterRead = new System.Threading.Timer(timerTriggered, null, 0, TIMER_TRIGGER_TIME_IN_MS);
            // Goes through the property so that the view also gets a change notification.
            IsBGWorkerDisabled = true;
        }

        /// <summary>
        /// the method that is executed when BGworker is started
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cyclicRead(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; passing true keeps error message boxes from opening on
            // every cycle.
            DoRefreshCommand(true);
        }

        /// <summary>
        /// called every TIMER_TRIGGER_TIME_IN_MS. Starts worker if he's not already busy.
        /// </summary>
        /// <param name="state"></param>
        private void timerTriggered(object state)
        {
            try
            {
                // Disabled means no read. A busy worker means this tick is skipped. Either way,
                // nothing waits.
                if (IsBGWorkerDisabled == false && cyclicParameterReader.IsBusy == false)
                {
                    cyclicParameterReader.RunWorkerAsync();
                }
            }
            catch (Exception e)
            {
                // An exception escaping a timer callback would end the process, so it is only
                // logged here.
                Log.Error("timerTriggered: " + e.ToString());
            }
        }

        /// <summary>
        /// takes the connection from the first argument
        /// </summary>
        /// <param name="args"></param>
        public override void SetUp(object[] args)
        {
            // args[0] has to be a Connection; any other type leaves Connection null.
            Connection = args[0] as Connection;
        }

        /// <summary>
        /// opens a .plst file and adds all its parameters to the GUI
        /// </summary>
        /// <exception cref="System.UriFormatException">Thrown when the path is wrong</exception>
        public void DoOpenCommand()
        {
            OpenFileDialog theFileOpenDialog = new OpenFileDialog();
            theFileOpenDialog.Filter = "DORBETEC parameter files (*.plst)|*.plst|All files (*.*)|*.*";
            string theFileName = "";
            // Cancelling the dialog returns without touching the table.
            if (theFileOpenDialog.ShowDialog() == DialogResult.OK)
            {
                theFileName = theFileOpenDialog.FileName;
            }
            else
            {
                return;
            }

            XmlSerializer theSerializer = new XmlSerializer(typeof(XmlParameterList));
            Stream theStream = File.OpenRead(theFileName);
            XmlParameterList theKnownConnections = theSerializer.Deserialize(theStream) as XmlParameterList;
            theStream.Close();

            // Only the values section is used. Each entry's number and index are appended as a new
            // row after the existing rows, duplicates included, while stored values are not
            // copied. For example, a file holding P10.0 and P10.1 adds two rows with default
            // values.
            for (int i = 0; i < theKnownConnections.theParameterValues.ParameterValueList.Count; i++)
            {
                UInt16 thePnu = theKnownConnections.theParameterValues.ParameterValueList[i].pnu;
                UInt16 theId = theKnownConnections.theParameterValues.ParameterValueList[i].id;

                this.AllQueryParams.Add(new SimpleParameterValue(thePnu, theId));
            }
        }

        /// <summary>
        /// tests if a uing datatype is already in a list
        /// </summary>
        /// <param name="inAlreadyListedPnu">the list of pnu to test for</param>
        /// <param name="inPnuToTestFor">the number to find</param>
        public bool isPnuAlreadyListed(List<UInt32> inAlreadyListedPnu, UInt16 inPnuToTestFor)
        {
            // Linear scan; for the list [5, 12] and the value 12, it returns true on the second
            // element.
            for (int i = 0; i < inAlreadyListedPnu.Count; i++)
            {
                if (inAlreadyListedPnu[i] == inPnuToTestFor)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// saves the current parameters to a selected file
        /// </summary>
        /// <exception cref="System.UriFormatException">Thrown when the path is wrong</exception>
        public void DoSaveCommand()
        {
            SaveFileDialog theFileSaveDialog = new SaveFileDialog();
            theFileSaveDialog.Filter = "DORBETEC parameter files (*.plst)|*.plst|All files (*.*)|*.*";
            string theFileName = "";
            if (theFileSaveDialog.ShowDialog() == DialogResult.OK)
            {
                theFileName = theFileSaveDialog.FileName;
            }
            else
            {
                return;
            }

            XmlParameterList newParameterList = new XmlParameterList();

            List<uint> alreadyListedPnu = new List<uint>();
            newParameterList.theParameterDescriptions = new XmlParameterDescriptions();
            newParameterList.theParameterDescriptions.ParameterDescriptionList = new List<XmlParameterDescription>();
            for (int i = 0; i < AllQueryParams.Count; i++)
            {
                if (!isPnuAlreadyListed(alreadyListedPnu, AllQueryParams[i].ParameterNumber))
                {
                    // The description is filled from the device parameter that the main view
                    // returns for this number. Enum and flag values are cast to UInt16, and the
                    // two booleans are stored as "True"/"False" text.
                    DeviceParameter theDeviceParameter = mainView.GetDeviceParameter(AllQueryParams[i].ParameterNumber);
                    XmlParameterDescription newXmlParameterDescription = new XmlParameterDescription();
                    newXmlParameterDescription.pnu = theDeviceParameter.ParameterNumber;
                    newXmlParameterDescription.arraySize = theDeviceParameter.ArraySize;
                    newXmlParameterDescription.dataType = (UInt16)theDeviceParameter.DataType;
                    newXmlParameterDescription.measurementUnit = (UInt16)theDeviceParameter.MeasurementUnit;
                    newXmlParameterDescription.upperBound = theDeviceParameter.Boundaries.UpperLimit;
                    newXmlParameterDescription.lowerBound = theDeviceParameter.Boundaries.LowerLimit;
                    newXmlParameterDescription.passwordLevel = (UInt16)theDeviceParameter.Flags.PasswordLevel;
                    newXmlParameterDescription.location = (UInt16)theDeviceParameter.Flags.Location;
                    newXmlParameterDescription.setIsOsciAble(theDeviceParameter.Flags.IsOsciable);
                    newXmlParameterDescription.setIsStoreAble(theDeviceParameter.Flags.IsStorable);
                    newXmlParameterDescription.name = theDeviceParameter.Name;
                    newXmlParameterDescription.description = theDeviceParameter.Description;
                    newParameterList.theParameterDescriptions.ParameterDescriptionList.Add(newXmlParameterDescription);
                }
            }

            newParameterList.theParameterValues = new XmlParameterValues();
            newParameterList.theParameterValues.ParameterValueList = new List<XmlParameterValue>();
            // The values section gets one entry per table row, in table order, with its number,
            // index and current value.
            for (int i = 0; i < AllQueryParams.Count; i++)
            {
                XmlParameterValue newParameter = new XmlParameterValue();
                newParameter.pnu = AllQueryParams[i].ParameterNumber;
                newParameter.id = AllQueryParams[i].Index;
                newParameter.Value = AllQueryParams[i].Value;
                newParameterList.theParameterValues.ParameterValueList.Add(newParameter);
            }

            XmlSerializer theSerializer = new XmlSerializer(typeof(XmlParameterList));
            // File.Create overwrites an existing file at that path.
            Stream theStream = File.Create(theFileName);
            theSerializer.Serialize(theStream, newParameterList);
            theStream.Close();
        }

        /// <summary>
        /// reads the current value of all parameters and updates the GUI
        /// </summary>
        /// <param name="inSupressErrorMessageBox">if true, no message box will open</param>
        public void DoRefreshCommand(bool inSupressErrorMessageBox = false)
        {
            string theErrorString = "";
            // require all parameter
            for (int i = 0; i < allQueryParams.Count; i++)
            {
                // Rows are read one at a time. A failure on one row adds a line to the error text,
                // and the loop moves on to the next row.
                UInt16 thePnu = allQueryParams[i].ParameterNumber;
                UInt16 theId = allQueryParams[i].Index;
                ParameterValue theReadValue = null;
                try
                {
                    theReadValue = mainView.GetParameterValueForPNU(thePnu, theId);
                    allQueryParams[i].Value = theReadValue.Value;
                }
                catch (Exception e)
                {
                    if (theReadValue == null)
                    {
                        // When no value object came back, for example number 12 and index 3, the
                        // line reads "Parameter P12.3 could not be found.".
                        theErrorString += "Parameter P" + thePnu + "." + theId + " could not be found.\n";
                    }
                    else
                    {
                        // A value object came back but assigning it failed, so the exception
                        // message is appended to the line.
                        theErrorString += "Parameter P" + thePnu + "." + theId + ": ";
                        theErrorString += e.Message;
                        theErrorString += "\n";
                    }
                }
            }

            // invoke function to refresh value
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Values are set on the existing items, so the collection raises no change of its
                // own. Refreshing the view makes the grid read them again. BeginInvoke moves this
                // onto the UI thread, which the worker-thread call needs. While a row is edited the
                // view refuses a refresh; the next one shows the values.
                if (!((IEditableCollectionView)this.ViewSource.View).IsEditingItem)
                {
                    this.ViewSource.View.Refresh();
                }
            }));

            // All collected errors appear together in one box, only for manual refreshes and only
            // when at least one row failed.
            if (false == inSupressErrorMessageBox && "" != theErrorString)
            {
                MessageBox.Show(theErrorString);
            }
        }

        public void DoWriteCommand()
        {
        }

        public void DoReadCommand()
        {
        }

        /// <summary>
        /// starts or stops the cyclic reading of all the shown parameters
        /// </summary>
        public void DoMonitorCommand()
        {
            // The timer picks up the new state on its next tick. The icon shows the action the
            // button will perform next: start while disabled, stop while enabled.
            IsBGWorkerDisabled = !IsBGWorkerDisabled;
            Uri theIconUri;
            if (IsBGWorkerDisabled)
            {
                theIconUri = new Uri(@"../../Icons/ParameterQuery/StartCyclicRead.png", UriKind.Relative);
            }
            else
            {
                theIconUri = new Uri(@"../../Icons/ParameterQuery/StopCyclicRead.png", UriKind.Relative);
            }
            this.CyclicReadingIcon = new BitmapImage(theIconUri);
        }

        /// <summary>
        /// adds a new empty parameter in the table
        /// </summary>
        public void DoAddCommand()
        {
            // Adds a placeholder row with number 0 and index 0 for the user to edit.
            AllQueryParams.Add(new SimpleParameterValue(0, 0));
        }

        /// <summary>
        /// deletes the currently selected row
        /// </summary>
        public void DoDeleteCommand()
        {
            // With no selected item, or one not in the list, Remove returns false and the table is
            // unchanged.
            AllQueryParams.Remove(DataGridQueryParamsSelectedItem);
        }

        public void DoHelpCommand()
        {
            MessageBox.Show("Not implemented yet.");
        }
        #endregion

    }
}
