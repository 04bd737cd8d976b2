using System.Windows.Forms;

namespace Elvora.Controls.Common
{
    /// <summary>A tool strip of the application's panels.</summary>
    public class ToolStripEx : ToolStrip
    {
        /// <summary>What handles the strip's direct board manipulations; null when nothing does.</summary>
        public object DirectBoardsManipulations { get; set; }
    }
}
