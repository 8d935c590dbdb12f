/*
 * Backs the stored cos phi mode, in which the user sets one static phase shift (parameter 1166)
 * either as an angle or as a cos phi value, plus a leading/lagging flag. GuiPhase and GuiCos keep
 * each other in step through Formulas, and each edit writes the signed angle into
 * StaticPhaseShift.ControlValue. After a read, ReadFinalize goes the other way and splits the
 * stored value into magnitude and direction.
 */
using InverterConfig.Core.Enums;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Core.Managers;
using log4net;

namespace InverterConfig.UI.ReactivePower.OperatingModes
{
    public class CosPhiSavedViewModel : OperatingModeViewModelBase
    {

		private SavingParameterAdapter staticPhaseShift;
        public CosPhiSavedViewModel(Core.Connection connection) : base(connection)
        {
            OperatingModeValue = ReactivePowerMode.CosPhiSaved;
            OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_CosPhiSaved;
        }
		
#region Properties
        /// <summary>
        /// Lower bound for the cos phi editor, derived from the adapter's MinLimit; a limit equal
        /// to short.MinValue is treated as no limit and gives -1. ReadFill must have run first,
        /// because staticPhaseShift is only assigned there.
        /// </summary>
        public double MinCosPhi
        {
            get
            {
                var phase = staticPhaseShift.MinLimit;
                if (   phase != (double)short.MinValue)
                    return Formulas.CosDegrees(staticPhaseShift.MinLimit);
                else
                    return -1d;
            }
        }
        public double MaxCosPhi
        {
            get
            {
                    return 1d;
            }
        }
        /// <summary>
        /// Five decimal places, which matches the 0.00001 step of CosIncrement.
        /// </summary>
        public string CosFormat
        {
            get
            {
                return "F5";
            }
        }
        public double CosIncrement
        {
            get
            {
                return 0.00001;
            }

		}
		public SavingParameterAdapter StaticPhaseShift
		{
			get { return staticPhaseShift; }
			set { staticPhaseShift = value; }
		}

		private double guiPhase;

		/// <summary>
		/// Setting the angle writes guiCos through the field rather than the GuiCos property, so
		/// the two setters do not call each other. Both notifications are raised, and then the
		/// signed value is written to the adapter.
		/// </summary>
		public double GuiPhase
		{
			get { return guiPhase; }
			set { guiPhase = value;
                guiCos = Formulas.CosDegrees(value);                
			    RaisePropertyChanged("GuiPhase"); 
			    RaisePropertyChanged("GuiCos");
                setParameter();
            }
		}

		private bool guiIsLeading;

		/// <summary>
		/// Changing the direction only rewrites the sign of the adapter value; it raises no change
		/// notification.
		/// </summary>
		public bool GuiIsLeading
		{
			get { return guiIsLeading; }
			set { guiIsLeading = value;
                setParameter();
            }
		}


		private double guiCos;

		/// <summary>
		/// Mirrors GuiPhase: the angle is derived with Formulas.AcosDegrees and stored in the field
		/// directly, and then the adapter is updated.
		/// </summary>
		public double GuiCos
		{
			get { return guiCos; }
			set { guiCos = value;
                guiPhase = Formulas.AcosDegrees(value, false);
			    RaisePropertyChanged("GuiPhase"); 
			    RaisePropertyChanged("GuiCos");
                setParameter();
            }
		}

        /// <summary>
        /// Leading gives a positive angle and lagging a negative one; for example, GuiPhase 30 with
        /// GuiIsLeading false writes -30 to ControlValue.
        /// </summary>
        private void setParameter()
        {
            int sign = GuiIsLeading ? 1 : -1;
            StaticPhaseShift.ControlValue = sign*GuiPhase;
        }

#endregion

        public override void UpdateLanguageSettings()
        {
            base.UpdateLanguageSettings();
        	OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_CosPhiSaved;
        }

		protected override void ReadFill()
		{
			// Parameter 1166, sub-index 0, registered in ControlsList.
			StaticPhaseShift = new ShortParameterAdapter(1166, 0);
			ControlsList.Add(StaticPhaseShift);
		}

		/// <summary>
		/// The GUI values follow the phase shift once it has been read.
		/// </summary>
		protected override void ReadFinalize()
		{
			base.ReadFinalize();
            // The fields are assigned directly, so setParameter is not triggered and the value
            // just read is not written back. A ControlValue of -30 gives guiPhase 30 and
            // guiIsLeading false; a value of 0 counts as leading.
            guiPhase = Formulas.Abs(staticPhaseShift.ControlValue);
            guiCos = Formulas.CosDegrees(GuiPhase);
		    guiIsLeading = staticPhaseShift.ControlValue >= 0;
            RaisePropertyChanged("GuiPhase");
            RaisePropertyChanged("GuiCos");
            RaisePropertyChanged("GuiIsLeading");
		}
	}
}
