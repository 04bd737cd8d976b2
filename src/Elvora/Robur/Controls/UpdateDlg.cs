using System;
using Elvora.Controls.Dialogs;
using System.IO.Compression;
using System.Windows.Forms;
using Elvora.Dwg;
using Elvora.ComponentModel;
using Elvora.Acax.Export.Dwg;
using Elvora.ApplicationPlatform;
using Elvora.ApplicationPlatform.Core;
using Elvora.ApplicationPlatform.Core.FileManager;
using Elvora.ApplicationPlatform.Dialogs;
using Elvora.ApplicationPlatform.Documents;
using Elvora.ApplicationPlatform.Errors;
using Elvora.ApplicationPlatform.Plugins;
using Elvora.ApplicationPlatform.Splash;
using Elvora.ApplicationPlatform.Templates;
using Elvora.Controls.Common;
using Elvora.FoundationClasses;
using Elvora.Robur.Planchet.DataModel;
using Elvora.ApplicationEnvironment;
using Elvora.Robur;
using Elvora.Smt;
using Elvora.Stg;
using Elvora.Cad.Visualization.AxControls;

namespace Elvora.Robur.Controls
{
    internal partial class UpdateDlg : SimpleDlg
    {
        /// <summary>
        /// Execute returns only Successfully or Failed. LicenseLost is never produced here.
        /// </summary>
        public enum UpdateResult { Successfully, Failed, LicenseLost }
        private UpdateDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only a No result counts as Failed. Every other way the dialog closes, including Cancel,
        /// counts as Successfully.
        /// </summary>
        public static UpdateResult Execute(string cversion, string nversion, string message)
        {
            using(var dlg = new UpdateDlg())
            {
                // The Update button starts out disabled. The release message box can be edited.
                dlg.btnUpdate.Enabled = false;
                dlg.label1.Text = TtkStrings.UpdateLbMsg;
                dlg.label2.Text = String.Format(TtkStrings.UpdateLbAvaible,nversion);
                dlg.label3.Text = String.Format(TtkStrings.UpdateLbCurrent, cversion);
                dlg.textBox1.Text = message;
                dlg.textBox1.ReadOnly = false;
                if (DialogResult.No == dlg.ShowDialog())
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
