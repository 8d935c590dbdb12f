/*
 * Holds the six groups of live readings, exposes only those whose compatibility range includes the
 * current number, and polls the inverter. A System.Threading.Timer fires UpdateActualData, which
 * stops the timer and starts a BackgroundWorker. On its first run the worker reads every visible
 * group, and after that it reads only the selected one. When the worker completes,
 * UpdateUIParameters re-arms the timer for 1000 ms, so reads never overlap. The constructor only
 * builds the worker, so polling begins with ReadParameters, and ActualDataItems stays null until a
 * compatibility number has been set.
 */
using ComDLL.Device.DeviceParameters;
using GalaSoft.MvvmLight;
using InverterConfig.Core;
using InverterConfig.Core.Constants;
using InverterConfig.Core.Entities;
using InverterConfig.Helpers;
using InverterConfig.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using InverterConfig.Core.ParameterAdapters;
using System.Windows.Controls;
using System.Windows;
using DevExpress.Xpf.Grid;
using Galaxy.Constants;

namespace InverterConfig.UI.ActualData
{
    public class ActualInverterDataViewModel : ReadingViewModel
    {
        /// <summary>
        /// The order of this list is the order in which groups are shown and read on the first
        /// load.
        /// </summary>
        public ActualInverterDataViewModel(Connection connection) : base(connection)
        {
            this.actualDataItems = new ObservableCollection<ActualDataViewModelBase>
            {
                new StatusViewModel(connection),
                new ACViewModel(connection),
                new DCViewModel(connection),
                new SensorsViewModel(connection),
                new ProductionViewModel(connection),
                new GridManagementViewModel(connection)
            };
            
            // StartUpdate only creates the worker and hooks its handlers; no read happens until
            // ReadParameters starts the timer.
            this.StartUpdate();
        }

        private System.Threading.Timer timerActualInverterData;

        /// <summary>
        /// This property is write-only. It builds a new filtered collection rather than editing the
        /// old one, which is why ActualDataItems is raised. AC and DC declare 0 to 255, so they
        /// survive any number.
        /// </summary>
        public byte CompatibilityNumber
        {
            set
            {
                this.compatibilityNumber = value;
                List<ActualDataViewModelBase> tmpResult = this.actualDataItems.Where<ActualDataViewModelBase>(s => s.CompatibleTo >= this.compatibilityNumber && s.CompatibleFrom <= this.compatibilityNumber).ToList();
                this.filteredActualDataItems = new ObservableCollection<ActualDataViewModelBase>(tmpResult);
                this.RaisePropertyChanged("ActualDataItems");
                // The index restored when the window loaded came before any group existed; told
                // again, the combo box now selects that group.
                this.RaisePropertyChanged("SelectedDataIndex");
            }
        }

        /// <summary>
        /// The filter is rebuilt first, then every group is told the number, including groups the
        /// filter has just hidden.
        /// </summary>
        public void SetCompatibilityNumber(byte inCompatibilityNumber) 
        {
            this.CompatibilityNumber = inCompatibilityNumber;
            foreach (ActualDataViewModelBase item in this.actualDataItems)
                item.SetCompatibilityNumber(inCompatibilityNumber);
        }

        private BackgroundWorker readActualInverterDataWorker;

        private byte compatibilityNumber;

        private ObservableCollection<ActualDataViewModelBase> actualDataItems;

        private ObservableCollection<ActualDataViewModelBase> filteredActualDataItems;

        private int selectedDataIndex;

        private ActualDataViewModelBase selectedDataItem;

        public ObservableCollection<ActualDataViewModelBase> ActualDataItems
        {
            get
            {
                return filteredActualDataItems;
            }
        }

        public int SelectedDataIndex
        {
            get
            {
                return this.selectedDataIndex;
            }
            set
            {
                this.selectedDataIndex = value;
                this.RaisePropertyChanged("SelectedDataIndex");
            }
        }

        public ActualDataViewModelBase SelectedDataItem
        {
            get
            {
                return selectedDataItem;
            }
            set
            {
                this.selectedDataItem = value;
                this.RaisePropertyChanged("SelectedDataItem");
            }
        }

        /// <summary>
        /// When true, the next worker run reads every group instead of only the selected one;
        /// StartUpdate sets it again.
        /// </summary>
        private bool isFirstLoad = true;

        /// <summary>
        /// Each call creates a fresh worker and attaches both handlers to it, so a restarted update
        /// begins with a full read of all groups.
        /// </summary>
        public void StartUpdate()
        {
            this.isFirstLoad = true;
            this.readActualInverterDataWorker = new BackgroundWorker
            {
                WorkerSupportsCancellation = true
            };
            this.readActualInverterDataWorker.DoWork += new DoWorkEventHandler(this.ReadActualInverterDataWork);
            this.readActualInverterDataWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.UpdateUIParameters);
        }

        /// <summary>
        /// Clearing MinWidthIsSet makes each group measure its column widths again after its next
        /// load.
        /// </summary>
        public void StopUpdate()
        {
            this.CloseActualInverterBackgroundWorker();
            if (ActualDataItems != null)
            {
                foreach (var oneItem in ActualDataItems)
                {
                    oneItem.MinWidthIsSet = false;
                }
            }
        }

        public override void RefreshSystemOfUnits()
        {
            if (ActualDataItems != null)
            {
                foreach (var oneItem in ActualDataItems)
                {
                    oneItem.RefreshSystemOfUnits();
                }
            }
        }

        /// <summary>
        /// Each call creates a new timer. The callback runs on a thread-pool thread, first after 10
        /// ms and then every 1000 ms, although UpdateActualData pauses it during each read.
        /// </summary>
        public void ReadParameters()
        {
            //Update every 1000ms, starting after 10ms
            timerActualInverterData = new System.Threading.Timer(UpdateActualData, null, 10, 1000);
        }

        public override void UpdateLanguageSettings()
        {
            foreach (var item in this.ActualDataItems)
            {

                // A group is skipped when it is null or when a cancellation is pending on the
                // worker.
                if (this.readActualInverterDataWorker.CancellationPending || !(item != null))
                    continue;
                item.CultureLanguage = CultureLanguage;

            }
        }

        #region Private Methods

        /// <summary>
        /// Close readActualInverterDataWorker background worker and cancel all async operations.
        /// </summary>
        private void CloseActualInverterBackgroundWorker()
        {
            // StartUpdate always sets WorkerSupportsCancellation to true, so this disables the
            // timer and cancels the worker.
            if (this.readActualInverterDataWorker.WorkerSupportsCancellation)
            {
                DisableActualDataUpdate();
            }
        }

        /// <summary>
        /// Update actual inverter data.
        /// </summary>
        /// <param name="stateInfo"></param>
        private void UpdateActualData(object stateInfo)
        {
            if (timerActualInverterData != null)
            {
                // Passing -1, which is Timeout.Infinite, for both times suspends the timer while
                // the worker reads; UpdateUIParameters restarts it when the run completes.
                timerActualInverterData.Change(-1, -1);
            }

            // IsBusy can change between this check and the start call, so an
            // InvalidOperationException from RunWorkerAsync is logged and that tick is skipped.
            if (!this.readActualInverterDataWorker.IsBusy)
            {
                try
                {
                    this.readActualInverterDataWorker.RunWorkerAsync();
                }
                catch (InvalidOperationException ex)
                {
                    Log.Warn("Old actual values refresh still in progress. Skipping current update.", ex);
                }
            }
        }

        /// <summary>
        /// Groups are read one after another in list order, and cancellation is checked before each
        /// group.
        /// </summary>
        private void ReadAllValues()
        {
            foreach (var oneItem in this.ActualDataItems)
            {
                if (!this.readActualInverterDataWorker.CancellationPending)
                {
                    ReadParametersUntilUptodate(oneItem);
                }
            }
        }
        /// <summary>
        /// There is one read up front, then up to timeout more until the group's ReadFinalize sets
        /// IsDataUptodate. With the default of 5, a group that never reports fresh data is read at
        /// most six times per worker run.
        /// </summary>
        private void ReadParametersUntilUptodate(ActualDataViewModelBase item, int timeout = 5)
        {
            item.ReadParameters();
            while (timeout > 0)
            {
                if (item.IsDataUptodate)
                    break;

                timeout--;
                item.ReadParameters();
            }
        }

        /// <summary>
        /// This starts a read outside the timer when no read is running; any exception from the
        /// start is ignored.
        /// </summary>
        public void TriggerDataWorker()
        {
            try
            {
                if (!this.readActualInverterDataWorker.IsBusy)
                {
                    this.readActualInverterDataWorker.RunWorkerAsync();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        ///Do the work for the readActualInverterDataWorker background worker
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReadActualInverterDataWork(object sender, DoWorkEventArgs e)
        {
            Log.Debug("ReadActualInverterDataWork ActualInverterDataViewModel entered");
            // The saved language is applied again here because DoWork runs on a thread-pool
            // thread, not on the thread that set it.
            LanguageManager.UseLanguage(InverterConfig.Properties.Settings.Default.CurrentLanguage);
            if (this.readActualInverterDataWorker.CancellationPending)
            {
                e.Cancel = true;
            }
            else
            {
                try
                {
                    // Without a connection or handler, polling stops completely: the timer is
                    // disposed, so only a new ReadParameters call resumes it.
                    if (Connection == null
                        || Connection.ConnectHandler == null
                        || e.Cancel)
                    {
                        DisableActualDataUpdate();
                        this.readActualInverterDataWorker.CancelAsync();
                    }
                    else if (isFirstLoad)
                    {
                        // The first run fills every visible group so that all of them show data;
                        // afterwards only SelectedDataItem is read, if one is selected.
                        ReadAllValues();
                        isFirstLoad = false;
                    }
                    else if(SelectedDataItem != null)
                    {
                        ReadParametersUntilUptodate(SelectedDataItem);
                    }

                }
                catch (Exception ex)
                {
                    // Any failure during a read stops polling and marks the run as cancelled.
                    Log.Error("Error while reading actual inverter parameters.", ex);
                    DisableActualDataUpdate();
                    this.readActualInverterDataWorker.CancelAsync();
                    e.Cancel = true;
                }
            }

            Log.Debug("ReadActualInverterDataWork ActualInverterDataViewModel entered");
        }

        /// <summary>
        /// Disable the timer and BackgroundWorker for updating actual data.;
        /// </summary>
        private void DisableActualDataUpdate()
        {
            // The timer is disposed and set to null, so UpdateUIParameters finds nothing to
            // re-arm. CancelAsync only raises CancellationPending and does not stop a run already
            // in progress.
            if (timerActualInverterData != null)
            {
                timerActualInverterData.Change(-1, -1);
                timerActualInverterData.Dispose();
                timerActualInverterData = null;
            }

            readActualInverterDataWorker.CancelAsync();
        }

        /// <summary>
        /// Run tasks after reading actual inverter data.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateUIParameters(object sender, RunWorkerCompletedEventArgs e)
        {
            // The timer is re-armed unless a cancellation is pending and the run also ended
            // cancelled. After DisableActualDataUpdate the timer is null, so nothing restarts.
            if (!(this.readActualInverterDataWorker.CancellationPending && e.Cancelled))
            {
                if (timerActualInverterData != null)
                {
                    timerActualInverterData.Change(1000, 1000);
                }
            }
        }

        #endregion
    }
}
