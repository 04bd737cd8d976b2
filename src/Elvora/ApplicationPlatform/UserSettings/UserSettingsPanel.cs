using System;
using System.Windows.Forms;

namespace Elvora.ApplicationPlatform.UserSettings
{
    /// <summary>
    /// A page of the settings dialog. The dialog calls OnInit once the page is created, to fill
    /// its controls, and OnCommit for every created page when OK is pressed, to write them back;
    /// a page that returns false keeps the dialog open.
    /// </summary>
    public class UserSettingsPanel : UserControl
    {
        public UserSettingsPanel()
        {
        }

        protected internal virtual void OnInit(EventArgs e)
        {
        }

        protected internal virtual bool OnCommit(CommitEventArgs e)
        {
            return true;
        }

        /// <summary>
        /// Lets the user pick a folder, starting at the one in the box, and puts it in the box.
        /// </summary>
        protected void BrowseFolder(Control box, string description)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = description;
                dialog.SelectedPath = box.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    box.Text = dialog.SelectedPath;
                }
            }
        }
    }
}
