using System.Windows.Forms;

namespace Elvora.Controls.Common
{
    /// <summary>The platform's tree view; the settings dialog's page tree.</summary>
    public class TreeViewEx : TreeView
    {
    }
}
