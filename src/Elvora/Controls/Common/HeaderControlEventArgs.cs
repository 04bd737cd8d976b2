using System;
using System.ComponentModel;

namespace Elvora.Controls.Common
{
    public delegate void HeaderControlEventHandler(object sender, HeaderControlEventArgs e);

    public delegate void HeaderControlCancelEventHandler(object sender, HeaderControlCancelEventArgs e);

    /// <summary>Names the column of a header event.</summary>
    public class HeaderControlEventArgs : EventArgs
    {
        public HeaderControlEventArgs(int index)
        {
            Index = index;
        }

        public int Index { get; private set; }
    }

    /// <summary>Raised before a column's width is dragged; Cancel keeps it.</summary>
    public class HeaderControlCancelEventArgs : CancelEventArgs
    {
        public HeaderControlCancelEventArgs(int index)
        {
            Index = index;
        }

        public int Index { get; private set; }
    }
}
