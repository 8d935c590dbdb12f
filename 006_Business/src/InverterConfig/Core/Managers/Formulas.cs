/*
 * Static math helpers that convert between degrees and cosines and reduce a signed phase shift to
 * a 0-or-1 flag.
 */
using System;
using log4net;

namespace InverterConfig.Core.Managers
{
    public static class Formulas
    {
        private static readonly ILog log =
            LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public static double CosDegrees(double degrees)
        {
            return Math.Cos(Math.PI*degrees/180);
        }

        public static double Abs(double val)
        {
            if (val > 0)
            {
                return val;
            }
            else
            {
                return -1*val;
            }
        }

        public static int GetShift(double phaseShift)
        {
            // Negative shifts give 1, and so does NaN, because every comparison with NaN is false;
            // zero and positive shifts give 0.
            if (!(phaseShift >= 0))
            {
                return 1;
            }
            else
            {
                return 0;
            }

        }

        public static double AcosDegrees(double cosine, bool isLeading)
        {
            // Math.Acos returns 0 to π, so degrees span 0 to 180 before any negation; for example,
            // 0.5 gives 60, or -60 when leading.
            double radians = Math.Acos(cosine);
            double degrees = radians * 180 / Math.PI;
            if (isLeading)
            {
                degrees = -degrees;
            }
            return degrees;
        }

    }
}
