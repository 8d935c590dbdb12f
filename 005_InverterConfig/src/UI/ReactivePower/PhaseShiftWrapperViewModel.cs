/*
 * Presents a phase-shift parameter adapter as a cosine plus a leading or lagging choice. The sign
 * of ControlValue carries the direction, with positive meaning leading, and the value passes
 * through Formulas.CosDegrees and AcosDegrees. Setting CosPhi writes a new angle to the adapter,
 * and a ControlValue change recomputes CosPhi; updatingCosPhi stops that loop.
 */
using GalaSoft.MvvmLight;
using InverterConfig.Core.ParameterAdapters;
using System;
using InverterConfig.Core.Managers;
using System.ComponentModel;

namespace InverterConfig.UI.ReactivePower
{
	public class PhaseShiftWrapperViewModel : ViewModelBase
	{
		private SavingParameterAdapter phaseShift;
		private bool updatingCosPhi;
		private double cosPhi;
		private int ratedValue;

		/// <summary>
		/// phaseShift must not be null, because the event subscription dereferences it.
		/// </summary>
		public PhaseShiftWrapperViewModel(SavingParameterAdapter phaseShift)
		{
			this.phaseShift = phaseShift;
			phaseShift.PropertyChanged += phaseShift_PropertyChanged;
		}

		public bool IsLeading
		{
			get
			{
				return phaseShift != null && phaseShift.ControlValue > 0;
			}
			set
			{
				if (phaseShift != null)
				{
					AdjustPhaseShiftValue(value);
				}
			}
		}

		public double Increment
		{
			get
			{
				return Math.Pow(10, -10);
			}
		}

		public string FormatString
		{
			get
			{
				return "F" + 10;
			}
		}

		public double MinCosPhi
		{
			get
			{
				double lowerLimit = phaseShift.MinLimit;
				// A MinLimit of short.MinValue is treated as no limit and maps to -1, the lowest
				// cosine.
				if (lowerLimit != short.MinValue)
				{
					return Formulas.CosDegrees(phaseShift.MinLimit);
				}
				else
				{
					return -1;
				}
			}
		}

		public double MaxCosPhi
		{
			get
			{
				return 1;
			}
		}

		public double Phi
		{
			get
			{
				return phaseShift.ControlValue;
			}
		}

		public double CosPhi
		{
			get
			{
				return cosPhi;
			}
			set
			{
				cosPhi = value;
				UpdatePhaseShift(value);
				RaisePropertyChanged("CosPhi");
			}
		}

		public int RatedValue
		{
			get
			{
				return ratedValue;
			}
			set
			{
				ratedValue = value;
				RaisePropertyChanged("RatedValue");
			}
		}

		private void AdjustPhaseShiftValue(bool isLeading)
		{
			// Keeps the magnitude and sets only the sign, so -25 with isLeading true becomes 25.
			int sign = isLeading ? 1 : -1;
			phaseShift.ControlValue = sign * Math.Abs(phaseShift.ControlValue);
		}

		private void UpdatePhaseShift(double cosPhi)
		{
			// IsLeading below is read from the old angle before the write. The flag tells the
			// change handler not to recompute CosPhi from this write.
			updatingCosPhi = true;
			if (phaseShift != null)
			{
				phaseShift.ControlValue = Formulas.AcosDegrees(cosPhi, !IsLeading);
			}
			updatingCosPhi = false;
		}

		private void phaseShift_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "ControlValue")
			{
				if (!updatingCosPhi)
				{
					CosPhi = Formulas.CosDegrees(phaseShift.ControlValue);
				}

				RaisePropertyChanged("IsLeading");
			}
			else if(e.PropertyName == "MinLimit")
			{
				RaisePropertyChanged("MinCosPhi");
			}
		}
	}
}
