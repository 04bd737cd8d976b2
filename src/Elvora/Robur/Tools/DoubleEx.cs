using System;
using System.Globalization;

namespace Elvora.Robur.Tools
{
    public static class DoubleEx
    {
        /// <summary>Whether the text is a number in the current culture.</summary>
        public static bool IsFloat(string text)
        {
            double value;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }

        /// <summary>Whether the two values differ by no more than the given number of units in their last place.</summary>
        public static bool ApproximatelyEqual(double a, double b, double units)
        {
            return Math.Abs(a - b) <= units * 2.220446049250313e-16 * Math.Max(Math.Abs(a), Math.Abs(b));
        }
    }
}
