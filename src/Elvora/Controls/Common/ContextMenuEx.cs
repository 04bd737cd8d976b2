using System.Windows.Forms;

namespace Elvora.Controls.Common
{
    /// <summary>A context menu of the application's controls.</summary>
    public class ContextMenuEx : ContextMenuStrip
    {
    }
}
