using System.Windows.Forms;

namespace Elvora.Controls.Common
{
    /// <summary>The platform's tree view; the settings dialog's page tree and the layer tree.</summary>
    public class TreeViewEx : TreeView
    {
        /// <summary>What handles the tree's direct board manipulations; null when nothing does.</summary>
        public object DirectBoardsManipulations { get; set; }

        /// <summary>What shows the nodes' tool tips; null for none.</summary>
        public object TipHandler { get; set; }

        /// <summary>What makes a node's tool tip; null for none.</summary>
        public object ToolTipNodeCreator { get; set; }
    }
}
