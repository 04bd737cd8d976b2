using System.Windows.Forms;

namespace Elvora.Controls.Common
{
    /// <summary>A list of files and folders: one row each, the whole row selected, one at a time.</summary>
    internal class FileListView : ListView
    {
        public FileListView()
        {
            View = View.Details;
            FullRowSelect = true;
            HideSelection = false;
            MultiSelect = false;
            DoubleBuffered = true;
        }
    }
}
