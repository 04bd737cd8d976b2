using System.ComponentModel;

namespace App.Theming.Labels
{
    /// <summary>
    /// Display-name attribute giving palette properties their labels in property grids.
    /// </summary>
    internal sealed class PaletteDisplayNameAttribute : DisplayNameAttribute
    {
    }
}
