/*
 * Name prompt for a model item. Execute may refuse before showing anything. Otherwise it opens the
 * dialog with the given caption and the current name fully selected, and on OK returns the typed
 * name through the ref argument. DoCommit adds the character check to the base commit and lists
 * the offending characters in a message box.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Elvora.ApplicationPlatform.Core;
using Elvora.Robur.Controls.Model;

namespace Elvora.Robur.Controls
{
    /// <summary>
    /// Prompts for a name. OK is enabled while the name is not empty, and refused while
    /// FileNameValidator reports bad characters in it.
    /// </summary>
    internal class NewModelItem : Elvora.Controls.Dialogs.StoredDlg
    {
        IContainer components = null;
        Label label1;
        TextBox tbName;

        NewModelItem() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The base check runs first; a false from it is returned as is, before the name is looked
        /// at.
        /// </summary>
        protected override bool DoCommit()
        {
            if (!base.DoCommit())
                return false;

            var bads = FileNameValidator.GetBadCharacters(tbName.Text);
            if (!string.IsNullOrEmpty(bads))
            {
                MessageBox.Show(this, string.Format(
                    "The new name contains illegal characters: {0}.",
                    bads),
                    "New Model Item", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        public static bool Execute(string caption, ref string name, ModelEditorInfo info)
        {
            var persistenceVault = ApplicationPlatform.Core.Environment.CurrentEnvironment.PersistenceVault;
            // Returns false when the picked model has no metadata, or when its metadata's
            // Compartment equals the persistence vault's root file name without extension. With no
            // picked model both checks are skipped; info itself must not be null.
            if (info.PickInfo.Model != null)
                if (Util.GetMetaData(info.PickInfo.Model) == null)
                    return false;
                else
                    if (Path.GetFileNameWithoutExtension(persistenceVault.RootFileName) == Util.GetMetaData(info.PickInfo.Model).Compartment)
                        return false;

            using (var dlg = new NewModelItem())
            {
                dlg.Text = caption;
                // A non-empty name raises TextChanged and so enables OK at once; an empty name
                // leaves OK disabled, as the designer code sets it.
                dlg.tbName.Text = name;
                dlg.ActiveControl = dlg.tbName;
                dlg.tbName.SelectionStart = 0;
                // Selecting the whole name lets typing replace it; name must not be null.
                dlg.tbName.SelectionLength = name.Length;
                if (DialogResult.OK != dlg.ShowDialog())
                    return false;

                name = dlg.tbName.Text;
                return true;
            }
        }

        private void tbName_TextChanged(object sender, EventArgs e)
        {
            bAction.Enabled = tbName.Text.Length > 0;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewModelItem));
            this.label1 = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.bInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // bInfo
            // 
            this.bInfo.Controls.Add(this.tbName);
            this.bInfo.Controls.Add(this.label1);
            this.bInfo.Location = new System.Drawing.Point(0, 0);
            this.bInfo.Size = new System.Drawing.Size(242, 32);
            this.bInfo.TabIndex = 6;
            this.bInfo.Controls.SetChildIndex(this.label1, 0);
            this.bInfo.Controls.SetChildIndex(this.tbName, 0);
            // 
            // bAction
            // 
            this.bAction.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bAction.Enabled = false;
            this.bAction.Location = new System.Drawing.Point(15, 38);
            this.bAction.Size = new System.Drawing.Size(88, 24);
            this.bAction.TabIndex = 4;
            // 
            // bAlternate
            // 
            this.bAlternate.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bAlternate.Location = new System.Drawing.Point(130, 38);
            this.bAlternate.Size = new System.Drawing.Size(88, 24);
            this.bAlternate.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name:";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(115, 9);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(115, 20);
            this.tbName.TabIndex = 1;
            this.tbName.TextChanged += new System.EventHandler(this.tbName_TextChanged);
            // 
            // NewModelItem
            // 
            this.AcceptButton = this.bAction;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bAlternate;
            this.CheckPixelFormat = global::Elvora.Controls.Dialogs.PixelFormatOptions.UIElementStyle24bpp;
            this.ClientSize = new System.Drawing.Size(242, 71);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "NewModelItem";
            this.Text = "Rename";
            this.Controls.SetChildIndex(this.bInfo, 0);
            this.Controls.SetChildIndex(this.bAction, 0);
            this.Controls.SetChildIndex(this.bAlternate, 0);
            this.bInfo.ResumeLayout(false);
            this.bInfo.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
