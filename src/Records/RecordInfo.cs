using System;
using System.Windows.Forms;

namespace Records
{
    /// <summary>What a tool window is: its title and how its content is made.</summary>
    internal class RecordInfo
    {
        private readonly Func<Control> create;

        public RecordInfo(string title, Func<Control> create)
        {
            Title = title;
            this.create = create;
        }

        public string Title { get; private set; }

        public Control CreateControl()
        {
            return create();
        }
    }
}
