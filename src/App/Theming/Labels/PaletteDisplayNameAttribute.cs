using System.ComponentModel;

namespace App.Theming.Labels
{
    /// <summary>
    /// Display-name attribute giving palette properties their labels in property grids.
    /// </summary>
    internal sealed class PaletteDisplayNameAttribute : DisplayNameAttribute
    {
        /// <summary>
        /// The label is the Properties.Resources string of that name, or the name itself when
        /// there is none.
        /// </summary>
        public PaletteDisplayNameAttribute(string key)
            : base(Elvora.Robur.Properties.Resources.ResourceManager.GetString(key) ?? key)
        {
        }
    }
}
