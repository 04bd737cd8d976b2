using System.Collections.Generic;

namespace Elvora.Robur.Utils
{
    /// <summary>The drawing view's preferences: rotation steps, the render regions and the flags written by name.</summary>
    public static class Preferences
    {
        private static readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();

        /// <summary>Number of equal steps a full turn of the view is snapped to; 0 for none.</summary>
        public static int RotationSteps { get; set; }

        /// <summary>Numbers of the render regions the view meets.</summary>
        public static readonly List<string> IntersectedRegions = new List<string>();

        public static void Write(string key, bool value)
        {
            flags[key] = value;
        }
    }
}
