using System;
using System.Windows.Forms;

namespace Records
{
    /// <summary>What a tool window is: its title and how its content is made.</summary>
    internal class RecordInfo
    {
        public string Title { get; set; }

        public Func<Control> Create { get; set; }
    }
}
