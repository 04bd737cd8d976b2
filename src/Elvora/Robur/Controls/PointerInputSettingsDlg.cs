/*
 * A settings dialog with no controls: DoInit does nothing, DoCommit accepts at once, and Execute
 * shows it under its help id and discards the result of Navigate.
 */
using Elvora.Controls;
using Elvora.Controls.Dialogs;
using Elvora.Robur.Resources;

namespace Elvora.Robur.Controls
{
    class PointerInputSettingsDlg : SimpleDlg
    {
        private System.ComponentModel.IContainer components = null;

        #region initilization

        private PointerInputSettingsDlg()
        {
            InitializeComponent();
            CommitDocTrafo = false;
            LocalHelpId = HelpMap.PointerInputSettingsDlg;
        }

        public static void Execute()
        {
            PointerInputSettingsDlg dlg = new PointerInputSettingsDlg();
            dlg.Navigate();
        }
        #endregion

        #region protected methods
        protected override void DoInit()
        {
        }

        #endregion

        /// <summary>
        /// Returning true lets the commit go through with nothing to store.
        /// </summary>
        protected override bool DoCommit()
        {
            return true;
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer Generated Code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PointerInputSettingsDlg
            // 
            this.Name = "PointerInputSettingsDlg";
            this.ResumeLayout(false);

        }

        #endregion

    }
}
