using System;
using System.Windows.Forms;

namespace ToolWindows
{
    /// <summary>What a tool window is: its title and how its content is made.</summary>
    internal class ToolWindowInfo
    {
        public string Title { get; set; }

        public Func<Control> Create { get; set; }
    }
}
