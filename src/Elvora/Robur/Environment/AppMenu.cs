using System.Windows.Forms;

namespace Elvora.Robur.Environment
{
    /// <summary>A named menu of the application, shown as a context menu.</summary>
    public class AppMenu
    {
        public AppMenu(ContextMenuStrip contextMenu)
        {
            ContextMenu = contextMenu;
        }

        public ContextMenuStrip ContextMenu { get; private set; }
    }
}
