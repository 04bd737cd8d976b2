using System.IO;
using System.Windows.Forms;
using Elvora.Controls.Dialogs;

namespace Elvora.Robur.Controls
{
    /// <summary>Asks for the name of a new toolbar set; OK writes its empty file and makes it the chosen set.</summary>
    internal class CreateNewToolbarDlg : SimpleDlg
    {
        private readonly TextBox tbName = new TextBox { Location = new System.Drawing.Point(12, 32), Width = 260 };

        public CreateNewToolbarDlg()
        {
            Text = "New toolbar set";
            ClientSize = new System.Drawing.Size(284, 70);
            Controls.Add(new Label { Text = "Name of the toolbar set:", Location = new System.Drawing.Point(12, 10), AutoSize = true });
            Controls.Add(tbName);
        }

        /// <summary>An empty name, one with characters a file name cannot hold, or one taken is refused.</summary>
        protected override bool DoCommit()
        {
            string name = tbName.Text.Trim();
            string path = Path.Combine(AppCommon.ToolbarFolder, name + "." + AppCommon.ToolbarExtension);
            string refusal = name.Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 ? "Enter a name that a file can have." : File.Exists(path) ? "There is a toolbar set of that name." : null;
            if (refusal != null)
            {
                MessageBox.Show(this, refusal, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            File.WriteAllText(path, "[]");
            AppCommon.ToolbarPath = path;
            return true;
        }
    }
}
