/*
 * Tolerance comparison with an inclusive bound: 1.0 and 1.04 match at epsilon 0.05.
 */
using System;

namespace Galaxy.Extensions
{
    public static class DoubleExtensions
    {
        public static bool NearlyEqual(this double a, double b, double epsilon)
        {
            return Math.Abs(a - b) <= epsilon;
        }
    }
}
