namespace Elvora.DBEF.Windows.Ribbon.Components.ToolStripControls
{
    /// <summary>A drop-down button of the ribbon strips, with the width of its arrow.</summary>
    public class ToolStripDropDownButton : System.Windows.Forms.ToolStripDropDownButton
    {
        public int DropDownArrowWidth { get; set; } = 5;
    }

    /// <summary>A drop-down button whose menu opens upwards, as on a status bar.</summary>
    public class ToolStripDropUpButton : System.Windows.Forms.ToolStripDropDownButton
    {
        public ToolStripDropUpButton()
        {
            DropDownDirection = System.Windows.Forms.ToolStripDropDownDirection.AboveLeft;
        }
    }
}
