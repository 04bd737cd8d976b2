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
    }
}
