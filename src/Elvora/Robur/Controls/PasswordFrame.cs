/*
 * Wizard page that turns password protection on or off. The check box enables both password boxes,
 * and the confirm box's Validating handler blocks leaving it while the two entries differ.
 * OnFinallize applies the choice through DwgHelper: it sets the password from the first box when
 * protection is checked and removes the password when it is not.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Elvora.Robur.Helpers;

namespace Elvora.Robur.Controls
{
   internal class PasswordFrame : Elvora.Controls.Dialogs.WizardFrame
   {
      IContainer components = null;
      TextBox tbPassword;
      CheckBox cbPasswordProtection;
      Label label1;
      Label label2;
      TextBox tbPasswordConfirm;
      Panel panel1;

      public PasswordFrame()
         : base()
      {
         // This call is required by the Windows Form Designer.
         InitializeComponent();
      }

      /// <summary>
      /// A mismatch is told and cancels validation, which keeps focus in the confirm box. The
      /// check is case-sensitive and is skipped when protection is off.
      /// </summary>
      private void tbPasswordConfirm_Validating(object sender, CancelEventArgs e)
      {
         if (!cbPasswordProtection.Checked)
            return;

         if (tbPassword.Text != tbPasswordConfirm.Text)
         {
            e.Cancel = true;
            MessageBox.Show(Properties.Resources.sPasswordsNotMatched, cbPasswordProtection.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      private void cbPasswordProtection_CheckedChanged(object sender, EventArgs e)
      {
         // Both boxes start disabled in the designer code, matching the check box starting
         // unchecked.
         tbPassword.Enabled = cbPasswordProtection.Checked;
         tbPasswordConfirm.Enabled = cbPasswordProtection.Checked;
      }

      public override void OnFinallize(object arg)
      {
         // Only tbPassword's text is passed; the confirm box is checked only by its Validating
         // handler.
         if (cbPasswordProtection.Checked)
            DwgHelper.SetPassword(tbPassword.Text);
         else
            DwgHelper.RemovePassword();
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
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

      #region Component Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.tbPassword = new System.Windows.Forms.TextBox();
         this.cbPasswordProtection = new System.Windows.Forms.CheckBox();
         this.label1 = new System.Windows.Forms.Label();
         this.label2 = new System.Windows.Forms.Label();
         this.tbPasswordConfirm = new System.Windows.Forms.TextBox();
         this.panel1 = new System.Windows.Forms.Panel();
         this.panel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // tbPassword
         // 
         this.tbPassword.Enabled = false;
         this.tbPassword.Location = new System.Drawing.Point(98, 37);
         this.tbPassword.Name = "tbPassword";
         this.tbPassword.PasswordChar = '*';
         this.tbPassword.Size = new System.Drawing.Size(60, 20);
         this.tbPassword.TabIndex = 3;
         // 
         // cbPasswordProtection
         // 
         this.cbPasswordProtection.Location = new System.Drawing.Point(13, 0);
         this.cbPasswordProtection.Name = "cbPasswordProtection";
         this.cbPasswordProtection.Size = new System.Drawing.Size(104, 24);
         this.cbPasswordProtection.TabIndex = 1;
         this.cbPasswordProtection.Text = "Password Protection";
         this.cbPasswordProtection.CheckedChanged += new System.EventHandler(this.cbPasswordProtection_CheckedChanged);
         // 
         // label1
         // 
         this.label1.Location = new System.Drawing.Point(32, 40);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(56, 16);
         this.label1.TabIndex = 2;
         this.label1.Text = "Password:";
         // 
         // label2
         // 
         this.label2.Location = new System.Drawing.Point(32, 69);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(56, 16);
         this.label2.TabIndex = 4;
         this.label2.Text = "Confirm:";
         // 
         // tbPasswordConfirm
         // 
         this.tbPasswordConfirm.Enabled = false;
         this.tbPasswordConfirm.Location = new System.Drawing.Point(98, 66);
         this.tbPasswordConfirm.Name = "tbPasswordConfirm";
         this.tbPasswordConfirm.PasswordChar = '*';
         this.tbPasswordConfirm.Size = new System.Drawing.Size(60, 20);
         this.tbPasswordConfirm.TabIndex = 5;
         this.tbPasswordConfirm.Validating += new System.ComponentModel.CancelEventHandler(this.tbPasswordConfirm_Validating);
         // 
         // panel1
         // 
         this.panel1.Controls.Add(this.tbPassword);
         this.panel1.Controls.Add(this.cbPasswordProtection);
         this.panel1.Controls.Add(this.label1);
         this.panel1.Controls.Add(this.tbPasswordConfirm);
         this.panel1.Controls.Add(this.label2);
         this.panel1.Location = new System.Drawing.Point(21, 12);
         this.panel1.Name = "panel1";
         this.panel1.Size = new System.Drawing.Size(250, 100);
         this.panel1.TabIndex = 6;
         // 
         // PasswordFrame
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.ClientSize = new System.Drawing.Size(292, 266);
         this.Controls.Add(this.panel1);
         this.Name = "PasswordFrame";
         this.Controls.SetChildIndex(this.panel1, 0);
         this.panel1.ResumeLayout(false);
         this.panel1.PerformLayout();
         this.ResumeLayout(false);

      }
      #endregion
   }
}
