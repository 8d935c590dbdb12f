/*
 * Backs the fault ride-through tab: a factor value, a zero power mode switch, and an undervoltage
 * and an overvoltage threshold, each read through its own parameter adapter. ReadFill creates the
 * adapters and registers them in ControlsList. ReadFinalize then turns the zero power mode value
 * into two check box states that are always opposite. The zero power mode check box writes
 * straight back into its adapter, so the adapters must exist before that property is set.
 */
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.DeviceCapabilities;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.UI.MonitoringTabs;
using System;
using MPs = InverterConfig.Resources.MainWindow;

namespace InverterConfig.UI.MonitoringTabs
{
    public class FaultRideThroughViewModel : MonitoringTabBase
    {
        private SavingParameterAdapter kFactor;
        private FaultRideThroughParameterAdapter zeroPowerMode;
        private SavingParameterAdapter undervoltageThreshold;
        private SavingParameterAdapter overvoltageThreshold;
        private bool kFactorChecked;
        private bool zeroPowerModeChecked;

        public FaultRideThroughViewModel(Connection connection, PasswordService passwordService)
            : base(connection, passwordService)
        {

        }

        public override GridOptions TabKey
        {
            get { return GridOptions.FaultRideThrough; }
        }

        public SavingParameterAdapter KFactor
        {
            get { return kFactor; }
            set { kFactor = value; RaisePropertyChanged("KFactor"); }
        }

        public FaultRideThroughParameterAdapter ZeroPowerMode
        {
            get { return zeroPowerMode; }
            set { zeroPowerMode = value; RaisePropertyChanged("ZeroPowerMode"); }
        }

        public SavingParameterAdapter UndervoltageThreshold
        {
            get { return undervoltageThreshold; }
            set { undervoltageThreshold = value; RaisePropertyChanged("UndervoltageThreshold"); }
        }

        public SavingParameterAdapter OvervoltageThreshold
        {
            get { return overvoltageThreshold; }
            set { overvoltageThreshold = value; RaisePropertyChanged("OvervoltageThreshold"); }
        }

        public bool KFactorChecked
        {
            get { return kFactorChecked; }
            set
            {
                kFactorChecked = value;
                RaisePropertyChanged("KFactorChecked");
            }
        }

        public bool ZeroPowerModeChecked
        {
            get { return zeroPowerModeChecked; }
            set
            {
                zeroPowerModeChecked = value;
                // Writes 1 or 0 into the adapter, so ticking the box changes the adapter's value.
                // This throws if ReadFill has not yet created ZeroPowerMode.
                ZeroPowerMode.ControlValue = value ? 1 : 0;
                RaisePropertyChanged("ZeroPowerModeChecked");
            }
        }

        protected override void ReadFill()
        {
            KFactor = new FloatParameterAdapter(974, 0);
            ControlsList.Add(KFactor);

            ZeroPowerMode = new FaultRideThroughParameterAdapter(978, 0);
            ControlsList.Add(ZeroPowerMode);

            UndervoltageThreshold = new PercentVariableLimitsParameterAdapter(972, 0);
            ControlsList.Add(UndervoltageThreshold);

            // Both thresholds share the same first argument and differ only in the index: 0 for
            // under and 1 for over.
            OvervoltageThreshold = new PercentVariableLimitsParameterAdapter(972, 1);
            ControlsList.Add(OvervoltageThreshold);
        }

        protected override void ReadFinalize()
        {
            base.ReadFinalize();

            // Only an exact 1 counts as on. Any other value read, such as 2, unchecks the box, and
            // the setter then writes 0 back into the adapter. KFactorChecked is set to the
            // opposite.
            ZeroPowerModeChecked = ZeroPowerMode.ControlValue == 1d;
            KFactorChecked = !ZeroPowerModeChecked;
        }

        public override void UpdateLanguageSettings()
        {
            // Each value is swapped for a temporary one and then restored, so its setter runs
            // twice and the adapter ends with its original value. ZeroPowerMode is not part of
            // this cycle.
            double prevValue = KFactor.ControlValue;
            KFactor.ControlValue = Math.PI;
            KFactor.ControlValue = prevValue;

            prevValue = UndervoltageThreshold.ControlValue;
            UndervoltageThreshold.ControlValue = Math.PI;
            UndervoltageThreshold.ControlValue = prevValue;

            prevValue = OvervoltageThreshold.ControlValue;
            OvervoltageThreshold.ControlValue = Math.PI;
            OvervoltageThreshold.ControlValue = prevValue;


            TabName = MPs.FaultRideThroughText;
        }
    }
}
