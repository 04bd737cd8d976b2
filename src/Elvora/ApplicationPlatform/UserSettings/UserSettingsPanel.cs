using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Elvora.Cad.Foundation;
using Elvora.Cad.View;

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

        /// <summary>Shows in the combo the colour the settings hold under the combo's identifier.</summary>
        protected void UpdateColor(object settings, CadColorComboBox combo)
        {
            combo.SelectedCadColor = (CadColor)settings.GetType().GetProperty(combo.Identifier).GetValue(settings, null);
        }

        /// <summary>The render drivers of the drawing views.</summary>
        protected ArrayList GetDrivers()
        {
            return new ArrayList(ProgramDriver.Drivers.ToList());
        }

        /// <summary>The render driver the drawing views use.</summary>
        protected ProgramDriver GetDriver()
        {
            return ProgramDriver.Drivers.First(d => d.Name == CadView.DriverName);
        }

        /// <summary>Whether the drawing views' render driver may not be changed now.</summary>
        protected bool ActiveDriverLocked
        {
            get { return CadView.IsDriverLocked; }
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
