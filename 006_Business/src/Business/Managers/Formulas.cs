/*
 * Trigonometry helpers that work in degrees. The helpers convert to radians before calling Math
 * and convert back afterwards.
 */
using log4net;
using System;
using System.Reflection;

namespace InverterConfig.Core.Managers
{
    public static class Formulas
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Public Methods

        public static double CosDegrees(double degrees)
        {
            return Math.Cos(Math.PI * degrees / 180);
        }

        public static int GetShift(double phaseShift)
        {
            // Zero and any positive shift give 0, and any negative shift gives 1.
            return phaseShift >= 0 ? 0 : 1;
        }

        public static double AcosDegrees(double cosine, bool isLeading)
        {
            // For a cosine of 0.5 the angle is 60, and 60 is returned as -60 when isLeading is
            // true. A cosine outside [-1, 1] gives NaN.
            double angle = Math.Acos(cosine) * 180 / Math.PI;
            return isLeading ? -angle : angle;
        }

        #endregion Public Methods
    }
}
