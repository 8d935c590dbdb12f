using System;
using System.ComponentModel;
using InverterConfig.Core.Managers;

namespace InverterConfig.Core.Entities
{
    public class CharacteristicPoint : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        // TRUE if cos is modified by user
        bool updatingCos;
        // TRUE if PH is modified by user
        bool updatingPhaseShift;
        // TRUE if refresing values
        bool refreshingValues;

        /// <summary>
        /// MinValue start values make the first assignment always count as a change, so it raises
        /// PropertyChanged and runs the update.
        /// </summary>
        private double cosinePhi = double.MinValue;
        private double phaseShiftPhi = double.MinValue;
        private int shift = int.MinValue;

        /// <summary>
        /// Construct a characteristic point
        /// </summary>
        /// <param name="ratedPower">ratedPower (Un is given for current version) in VA</param>
        /// <param name="phaseShift">rating in radians (-PI - 3/2, PI/2)</param>
        public CharacteristicPoint(int ratedPower, double phaseShift)
        {
            // Phase shift is set first; its update also fills CosinePhi and Shift.
            PhaseShiftPhi = phaseShift;
            RatedPower = ratedPower;
        }

        #region properties

        /// <summary>
        /// Un is used for current UI implementation.
        /// </summary>
        public double RatedPower { get; set; }

        public double PhaseShiftPhi 
        { 
            get { return phaseShiftPhi; }
            set
            {
                // Equals treats NaN as equal to NaN, so assigning NaN twice does not notify or
                // recalculate again.
                if (phaseShiftPhi.Equals(value))
                {
                    return;
                }
                phaseShiftPhi = value;
                RaisePropertyChanged("PhaseShiftPhi");
                // Skips the recalculation while a cos update or a refresh is in progress, which
                // stops the setters from calling each other in a loop.
                if (updatingCos || refreshingValues)
                {
                    return;
                }
                UpdatePhaseShift();
            }
        }

        public double CosinePhi 
        { 
            get {return cosinePhi;}
            set
            {
                if (cosinePhi.Equals(value))
                {
                    return;
                }
                cosinePhi = value;
                RaisePropertyChanged("CosinePhi");
                // When UpdatePhaseShift derives the cos, UpdateCos is not run again.
                if (updatingPhaseShift || refreshingValues)
                {
                    return;
                }
                UpdateCos();
            }
        }
        /// <summary>
        /// Adnanced parameter (SystemUnom) measured in watts,
        /// defined as follows:
        /// Shift = ((PhaseShiftPhi &lt; 0 ? -1 : 1) * 18000 / pi() * acos(Magnitude)),
        /// It is also bound to PhaseShiftPhi
        /// </summary>
        public int Shift
        {
            get { return shift; }
            set
            {
                if (shift == value)
                {
                    return;
                }
                shift = value;
                RaisePropertyChanged("Shift");
                // Values written by UpdatePhaseShift stop here. A value set from outside flips the
                // sign of PhaseShiftPhi, which recomputes CosinePhi and then overwrites Shift with
                // the derived value. At a phase shift of zero, the negation counts as no change,
                // so the entered Shift is kept.
                if (updatingPhaseShift)
                {
                    return;
                }
                UpdateShift();
            }
        }
        #endregion
        /// <summary>
        /// Method called to notify UI framework that some property was changed
        /// </summary>
        /// <param name="propertyName">Name of changed property</param>
        public virtual void RaisePropertyChanged(string propertyName) 
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Refresh properties shift and cos to be sure that they are set
        /// </summary>
        public void RefreshValues()
        {
            // While the flag is set, the setters only notify and do not recalculate. Shift is not
            // refreshed.
            refreshingValues = true;
            double tempPh = PhaseShiftPhi;
            double tempCos = CosinePhi;
            // Setting a temporary value first makes restoring the original count as a change, so
            // both properties raise PropertyChanged. If a value already equals Math.PI, no event
            // is raised for it.
            PhaseShiftPhi = Math.PI;
            CosinePhi = Math.PI;
            PhaseShiftPhi = tempPh;
            CosinePhi = tempCos;
            refreshingValues = false;
        }

        /// <summary>
        /// Method called if user modified the Shift value
        /// </summary>
        void UpdateShift()
        {
            // PH hysteresis
            PhaseShiftPhi = -PhaseShiftPhi;
        }

        /// <summary>
        /// Method called if cos is modified by user
        /// </summary>
        void UpdateCos()
        {
            this.updatingCos = true;
            this.updatingCos = false;
        }

        /// <summary>
        /// Method called if user modified the phase shift value in the UI (for example using a knob)
        /// </summary>
        void UpdatePhaseShift()
        {
            // The flag stops the CosinePhi and Shift setters from feeding back into the phase
            // shift.
            this.updatingPhaseShift = true;

            CosinePhi = Formulas.CosDegrees(PhaseShiftPhi);
            Shift = Formulas.GetShift(PhaseShiftPhi);
            this.updatingPhaseShift = false;
        }

    }
}
