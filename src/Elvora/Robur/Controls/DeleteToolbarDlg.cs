using System.IO;
using System.Windows.Forms;
using Elvora.Controls.Dialogs;

namespace Elvora.Robur.Controls
{
    /// <summary>Asks whether to delete the chosen toolbar set; OK deletes its file and leaves no set chosen.</summary>
    internal class DeleteToolbarDlg : SimpleDlg
    {
        public DeleteToolbarDlg()
        {
            Text = "Delete toolbar set";
            ClientSize = new System.Drawing.Size(284, 50);
            Controls.Add(new Label { Text = "Delete the toolbar set " + Path.GetFileNameWithoutExtension(AppCommon.ToolbarPath) + "?", Location = new System.Drawing.Point(12, 16), AutoSize = true });
        }

        protected override bool DoCommit()
        {
            File.Delete(AppCommon.ToolbarPath);
            AppCommon.ToolbarPath = "";
            return true;
        }
    }
}
