using System.Windows.Forms;

namespace Elvora.Robur.Controls
{
    /// <summary>A label that marks a place of a dialog's layout.</summary>
    public class SensorLabel : Label
    {
    }
}
