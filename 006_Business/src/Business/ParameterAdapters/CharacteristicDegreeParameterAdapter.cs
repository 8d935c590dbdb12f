/*
 * Degree adapter that keeps its ControlValue and a characteristic point's PhaseShiftPhi in step.
 * Setting the value writes it to the point, and a PhaseShiftPhi change on the point sets the value
 * back. The equality check on controlValue ends that round trip, and every property change on the
 * point is raised again by the adapter.
 */
using System;
using System.ComponentModel;
using InverterConfig.Core.Entities;
using ComDLL.Parameter;

namespace InverterConfig.Core.ParameterAdapters
{
    public class CharacteristicDegreeParameterAdapter : DegreeParameterAdapter
    {
        private CharacteristicPoint point;

        private double controlValue;

        public CharacteristicDegreeParameterAdapter(ushort parameterId, ushort index, CharacteristicPoint point)
            : base(parameterId, index)
        {
            Point = point;
            // The point must not be null. Only this point is subscribed; a point assigned later
            // through Point is written to but not listened to.
            Point.PropertyChanged += this.CharacteristicPointChanged;
        }

        public CharacteristicPoint Point
        {
            get
            {
                return point;
            }
            set
            {
                if (point != null && point.Equals(value))
                {
                    return;
                }
                point = value;
                RaisePropertyChanged("Point");
            }
        }

        public override double ControlValue
        {
            get
            {
                return this.controlValue;
            }
            set
            {
                // Limits are reloaded when the first value that requires it arrives, even if the
                // value equals the current one, and the flag then blocks further reloads.
                if (this.MustUpdateParameterLimits(value))
                {
                    SetLimits();
                    AllowValuesLimitsChange = false;
                }

                if (this.controlValue.Equals(value))
                {
                    return;
                }

                this.controlValue = value;
                RaisePropertyChanged("ControlValue");

                if (Point != null)
                {
                    Point.PhaseShiftPhi = value;
                }
            }
        }

        private void CharacteristicPointChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "PhaseShiftPhi")
            {
                ControlValue = Point.PhaseShiftPhi;
            }

            base.RaisePropertyChanged(e.PropertyName);
        }
    }
}
