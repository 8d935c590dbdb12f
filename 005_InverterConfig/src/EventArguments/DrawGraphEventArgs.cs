using System;
using InverterConfig.Core.Enums;

namespace InverterConfig.EventArguments
{
    /// <summary>
    /// Carries the values for drawing one graph. They are copied as given, with no range checks.
    /// </summary>
    public class DrawGraphEventArgs : EventArgs
    {
        public double V2s { get; private set; }

        public double V1s { get; private set; }

        public double V1i { get; private set; }

        public double V2i { get; private set; }

        public double Qmax { get; private set; }

        public double NominalVoltage { get; private set; }

        public ReactiveCharacteristic Type { get; private set; }

        public bool IsBusy { get; private set; }

        /// <summary>
        /// Six doubles sit side by side, so swapping arguments still compiles. Keep this order in
        /// every caller.
        /// </summary>
        public DrawGraphEventArgs(double v2s, double v1s, double v1i, double v2i, double qmax, double nominalVoltage, ReactiveCharacteristic type, bool isBusy)
        {
            V2s = v2s;
            V1s = v1s;
            V1i = v1i;
            V2i = v2i;
            Qmax = qmax;
            Type = type;
            NominalVoltage = nominalVoltage;
            IsBusy = isBusy;
        }
    }
}
