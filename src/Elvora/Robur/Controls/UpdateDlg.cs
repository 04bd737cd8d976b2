/*
 * Modal prompt that shows the current and the available version with a release message and turns
 * the user's answer into an UpdateResult.
 */
using System;
using Elvora.Controls.Dialogs;
using System.IO.Compression;
using System.Windows.Forms;
using Elvora.ApplicationPlatform;
using Elvora.ApplicationPlatform.Core;
using Elvora.ApplicationEnvironment;
using Elvora.Robur;

namespace Elvora.Robur.Controls
{
    internal partial class UpdateDlg : SimpleDlg
    {
        public enum UpdateResult { Successfully, Failed, LicenseLost }
        /// <summary>
        /// Private, so Execute is the only way to build this dialog.
        /// </summary>
        private UpdateDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Update gives Successfully; every other way the dialog closes, Cancel included, gives
        /// Failed.
        /// </summary>
        public static UpdateResult Execute(string currentVersion, string newVersion, string message)
        {
            using(var dlg = new UpdateDlg())
            {
                // The release message box can be edited.
                dlg.label1.Text = TtkStrings.UpdateLbMsg;
                // The version strings are slotted into TtkStrings format texts: the new version
                // into UpdateLbAvaible and the current one into UpdateLbCurrent.
                dlg.label2.Text = String.Format(TtkStrings.UpdateLbAvaible,newVersion);
                dlg.label3.Text = String.Format(TtkStrings.UpdateLbCurrent, currentVersion);
                dlg.textBox1.Text = message;
                dlg.textBox1.ReadOnly = false;
                if (DialogResult.OK != dlg.ShowDialog())
                    return UpdateResult.Failed;
                return UpdateResult.Successfully;                                
            }
                    
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
