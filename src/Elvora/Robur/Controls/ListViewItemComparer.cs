using System;
using System.Collections;
using System.Windows.Forms;

namespace Elvora.Robur.Controls
{
    /// <summary>Orders the rows of a list by their text, case aside.</summary>
    internal class ListViewItemComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            return StringComparer.CurrentCultureIgnoreCase.Compare(((ListViewItem)x).Text, ((ListViewItem)y).Text);
        }
    }
}
