/*
 * Runs the reactive power tab. It builds one child view model per operating mode and reads the
 * selected mode byte (parameter 1164) and a device-specific offset (parameter 1022). After the
 * read it points SelectedMode at the child whose mode value matches. Before that match,
 * ReadFinalize moves the Q over grid voltage child to the variant that was read, sets the cos phi
 * over P lock-in when the mode is 8, and drops the remote mode on firmware not newer than
 * 100-01-10-09. Two children are watched for OperatingModeValue changes, which write the new mode
 * into the selected-mode adapter and update which children are selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.DeviceCapabilities;
using InverterConfig.Core.Enums;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Resources;
using InverterConfig.UI.ReactivePower.OperatingModes;

namespace InverterConfig.UI.MonitoringTabs
{
    public class ReactivePowerViewModel : MonitoringTabBase
    {
        private OperatingModeViewModelBase selectedMode;
        /// <summary>
        /// Both adapters get initial instances here, and ReadFill replaces them with fresh ones
        /// before each read.
        /// </summary>
        public SavingParameterAdapter DeviceSpecificOffset = new IntParameterAdapter(1022, 0);
        public SavingParameterAdapter SelectedOperatingModeAdapter = new ByteParameterAdapter(1164);

        public ReactivePowerViewModel(Connection connection, PasswordService passwordService) : base(connection, passwordService)
        {
            InitOperatingModes();
        }

        #region abstract implementations
        public override GridOptions TabKey
        {
            get { return GridOptions.ReactivePower; }
        }

        public List<OperatingModeViewModelBase> OperatingModes { get; set; }

        public OperatingModeViewModelBase SelectedMode
        {
            get { return selectedMode; }
            set
            {
                selectedMode = value;
                RaisePropertyChanged("SelectedMode");
            }
        }

        public void InitOperatingModes()
        {
            // The list order set here is the order in which the modes are presented and added to
            // ChildViewModels.
            OperatingModes = new List<OperatingModeViewModelBase>
            {
                new QOffsetViewModel(Connection),
                new CosPhiSavedViewModel(Connection),
                new CosPhiUnsavedViewModel(Connection)
            };
            OperatingModeViewModelBase cosPhiOverPActiveViewModel = new CosPhiOverPActiveViewModel(Connection);
            // Only this child and the Q over grid voltage child are subscribed. A mode change in
            // either one is pushed back into SelectedOperatingModeAdapter.
            cosPhiOverPActiveViewModel.PropertyChanged += OperatingViewModelPropertyChanged;
            OperatingModes.Add(cosPhiOverPActiveViewModel);
            OperatingModes.Add(new CosPhiOverVoltageViewModel(Connection));
            OperatingModes.Add(new QUnsavedViewModel(Connection));
            OperatingModes.Add(new QSavedViewModel(Connection));
            OperatingModeViewModelBase qOverGridVoltageViewModel = new QOverGridVoltageViewModel(Connection);
            qOverGridVoltageViewModel.PropertyChanged += OperatingViewModelPropertyChanged;
            OperatingModes.Add(qOverGridVoltageViewModel);
            OperatingModes.Add(new QUnsavedAPRViewModel(Connection));
            OperatingModes.Add(new QSavedAPRViewModel(Connection));
            OperatingModes.Add(new AutoselectReactivePowerViewModel(Connection));

            foreach (ParameterContainerViewModel operatingMode in OperatingModes)
            {
                ChildViewModels.Add(operatingMode);
            }
        }

        public override void UpdateLanguageSettings()
        {
            base.UpdateLanguageSettings();
            TabName = ReactivePowerSettingsWindow.WindowTitle;
        }

        public void UpdateSelectedOperatingMode()
        {
            if (SelectedOperatingModeAdapter != null && SelectedMode != null)
            {
                // The mode is stored as its integer value in the byte adapter.
                SelectedOperatingModeAdapter.ControlValue = (int) SelectedMode.OperatingModeValue;
                // Children are filtered by mode value, not by reference, so any child sharing the
                // selected value is left unchanged by this loop.
                IEnumerable<OperatingModeViewModelBase> notSelectedModes = OperatingModes.Where(e => e.OperatingModeValue != SelectedMode.OperatingModeValue);
                foreach (OperatingModeViewModelBase operatingModeViewModelBase in notSelectedModes)
                {
                    operatingModeViewModelBase.SetIsSelected(false);
                }
                SelectedMode.SetIsSelected(true);
            }
        }

        public override void SetIsSelected(bool inIsSelected)
        {
            base.SetIsSelected(inIsSelected);
            if (inIsSelected)
            {
                // Unlike UpdateSelectedOperatingMode, this has no null check, so SelectedMode must
                // be set before the tab's selection changes.
                SelectedMode.SetIsSelected(true);
            }
            else
            {
                SelectedMode.SetIsSelected(false);
            }
        }

        protected override void ReadFill()
        {
            SelectedOperatingModeAdapter = new ByteParameterAdapter(1164);
            DeviceSpecificOffset = new IntParameterAdapter(1022, 0);
            ControlsList.AddRange(new List<SavingParameterAdapter>{SelectedOperatingModeAdapter,DeviceSpecificOffset});
        }

        protected override void ReadFinalize()
        {
            base.ReadFinalize();
            // These adjustments run before the match below. The Q over grid voltage child then
            // carries the variant that was read, and a mode removed for old firmware yields a null
            // SelectedMode.
            UpdateQOverGridVoltageOperatingMode();
            AdjustCosPhiOverPActiveOperatingMode();
            CheckFirmwareVersionAndHideOperatingModeIfNotSupported();
            // FirstOrDefault returns null when no child has the read value.
            SelectedMode = OperatingModes.FirstOrDefault(om => (int)om.OperatingModeValue == (int) SelectedOperatingModeAdapter.ControlValue);
        }

        private void AdjustCosPhiOverPActiveOperatingMode()
        {
            // The raw value 8 is compared directly. First cannot fail here because
            // InitOperatingModes always adds a CosPhiOverPActiveViewModel.
            if ((int) SelectedOperatingModeAdapter.ControlValue == 8)
            {
                (OperatingModes.First(o => o is CosPhiOverPActiveViewModel) as CosPhiOverPActiveViewModel).LockInActivation.ControlValue = 1;
            }
        }

        private void UpdateQOverGridVoltageOperatingMode()
        {
            // Only the two Q over grid voltage variants change the child's mode; any other read
            // value leaves it as built.
            var mode = (ReactivePowerMode) (int) SelectedOperatingModeAdapter.ControlValue;
            if (mode == ReactivePowerMode.Secondary_QOverGridVoltage_Save || mode == ReactivePowerMode.Secondary_QOverGridVoltage_NoSave)
            {
                OperatingModes.First(o => o is QOverGridVoltageViewModel).OperatingModeValue = mode;
            }
        }

        private void OperatingViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "OperatingModeValue")
            {
                UpdateSelectedOperatingMode();
            }
        }

        public void CheckFirmwareVersionAndHideOperatingModeIfNotSupported()
        {
            // With no version available, a warning is logged and every mode stays in the list.
            if (string.IsNullOrWhiteSpace(Connection?.Inverter?.Properties?.FirmwarePackageVersion))
            {
                Log.Warn("ReactivePowerViewModel: firmware package version is null");
                return;
            }

            try
            {
                // A version equal to the reference also counts as not newer. So "100-01-10-09"
                // removes the remote mode, while "100-01-10-10" keeps it.
                if (!CompareFirmwareVersions(Connection?.Inverter?.Properties?.FirmwarePackageVersion, "100-01-10-09"))
                {
                    if (OperatingModes != null)
                    {
                        // Removal affects OperatingModes only; ChildViewModels still holds the
                        // child added at construction.
                        OperatingModes.RemoveAll(om => om.OperatingModeValue == ReactivePowerMode.Secondary_Remote_Secondary);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error($"ReactivePowerViewModel: Error when hiding remote reactive power from Operating modes {e}");
            }
        }

        /// <summary>
        /// Returns true only if the first version is strictly greater. The first differing
        /// dash-separated part decides: "100-02-00-00" against "100-01-10-09" gives true at the
        /// second part. Leading zeros parse normally, and parts after the fourth are ignored.
        /// </summary>
        private bool CompareFirmwareVersions(string firmwareVersionOne, string firmwareVersionTwo)
        {
            try
            {
                string[] verOne = firmwareVersionOne.Split('-');
                string[] verTwo = firmwareVersionTwo.Split('-');

                // Exactly four parts are compared. Fewer parts or non-numeric text throw, which is
                // logged and gives false.
                for (int i = 0; i <= 3; i++)
                {
                    if (int.Parse(verOne[i]) < int.Parse(verTwo[i]))
                    {
                        return false;
                    }
                    else if (int.Parse(verOne[i]) > int.Parse(verTwo[i]))
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error($"ReactivePowerViewModel: Error when comparing the firmware versions {e}");
                return false;
            }
            return false;
        }
        #endregion
    }
}
