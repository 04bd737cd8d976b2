/*
 * Modal password prompt: Execute creates the dialog, shows it and disposes it, returning the
 * trimmed text on OK. OK starts disabled in the designer code, and tbPassword_TextChanged updates
 * it after each edit.
 */
using System;
using System.Windows.Forms;

namespace Elvora.Robur.Controls
{
    /// <summary>
    /// Single password prompt. OK is enabled while the box holds more than spaces.
    /// </summary>
    internal class PasswordDlg : Elvora.Controls.Dialogs.StoredDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox tbPassword;

        /// <summary>
        /// Private: only Execute creates instances.
        /// </summary>
        private PasswordDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// password is null on cancel. Otherwise it is the trimmed text.
        /// </summary>
        public static bool Execute(out string password)
        {
            using (PasswordDlg dlg = new PasswordDlg())
            {
                // Cancel, or closing the window, gives false.
                if (DialogResult.OK != dlg.ShowDialog())
                {
                    password = null;
                    return false;
                }

                // Trimmed, so "  abc " is returned as "abc". Because OK needs a box that is not
                // blank, the result is never empty.
                password = dlg.tbPassword.Text.Trim();
                return true;
            }
        }

        private void tbPassword_TextChanged(object sender, EventArgs e)
        {
            // Uses the same Trim as Execute, so a box of spaces such as "   " keeps OK disabled.
            bAction.Enabled = tbPassword.Text.Trim().Length > 0;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PasswordDlg));
            this.label1 = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.bInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // bInfo
            // 
            this.bInfo.Controls.Add(this.tbPassword);
            this.bInfo.Controls.Add(this.label1);
            this.bInfo.Location = new System.Drawing.Point(0, 0);
            this.bInfo.Size = new System.Drawing.Size(242, 32);
            this.bInfo.TabIndex = 6;
            this.bInfo.Controls.SetChildIndex(this.label1, 0);
            this.bInfo.Controls.SetChildIndex(this.tbPassword, 0);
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
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Password:";
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(115, 9);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(115, 20);
            this.tbPassword.TabIndex = 1;
            this.tbPassword.TextChanged += new System.EventHandler(this.tbPassword_TextChanged);
            // 
            // PasswordDlg
            // 
            this.AcceptButton = this.bAction;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bAlternate;
            this.CheckPixelFormat = global::Elvora.Controls.Dialogs.PixelFormatOptions.UIElementStyle24bpp;
            this.ClientSize = new System.Drawing.Size(242, 71);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PasswordDlg";
            this.Text = "Password";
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
