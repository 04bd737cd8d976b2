/*
 * A sealed CategoryAttribute that adds nothing and has only a parameterless constructor.
 */
using System.ComponentModel;

namespace App.Theming.Attributes
{
    internal sealed class PaletteCategoryAttribute : CategoryAttribute
    {
    }
}
