using System.Windows.Forms;

namespace Elvora.Controls.Common
{
    /// <summary>An item of a ContextMenuEx.</summary>
    public class MenuItemEx : ToolStripMenuItem
    {
    }
}
