/*
 * Offers Push, Compare and Merge as radio buttons; the Compare button is the field rbFetch. The
 * buttons are public so the caller can read the choice after ShowDialog. OK starts disabled, and
 * rbCheckedChanged, which all three share, enables it once one of them is checked.
 */
using System;
using System.Windows.Forms;

namespace Elvora.Robur.Controls
{
    internal class MergeRequestDlg : Elvora.Controls.Dialogs.StoredDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        public RadioButton rbPush;
        public RadioButton rbFetch;
        public RadioButton rbMerge;
        
        public MergeRequestDlg()
        {
            InitializeComponent();
        }

        private void rbCheckedChanged(object sender, EventArgs e)
        {
            // Once a radio button in the group is checked, one stays checked, so OK stays enabled
            // from then on.
            bAction.Enabled = rbPush.Checked || rbMerge.Checked || rbFetch.Checked;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MergeRequestDlg));
            this.label1 = new System.Windows.Forms.Label();
            this.rbPush = new System.Windows.Forms.RadioButton();
            this.rbFetch = new System.Windows.Forms.RadioButton();
            this.rbMerge = new System.Windows.Forms.RadioButton();
            this.bInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // bInfo
            // 
            this.bInfo.Controls.Add(this.rbMerge);
            this.bInfo.Controls.Add(this.rbFetch);
            this.bInfo.Controls.Add(this.rbPush);
            this.bInfo.Controls.Add(this.label1);
            this.bInfo.Location = new System.Drawing.Point(0, 0);
            this.bInfo.Size = new System.Drawing.Size(242, 110);
            this.bInfo.TabIndex = 3;
            this.bInfo.Controls.SetChildIndex(this.label1, 0);
            this.bInfo.Controls.SetChildIndex(this.rbPush, 0);
            this.bInfo.Controls.SetChildIndex(this.rbFetch, 0);
            this.bInfo.Controls.SetChildIndex(this.rbMerge, 0);
            // 
            // bAction
            // 
            this.bAction.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bAction.Enabled = false;
            this.bAction.Location = new System.Drawing.Point(15, 116);
            this.bAction.Size = new System.Drawing.Size(88, 24);
            this.bAction.TabIndex = 1;
            // 
            // bAlternate
            // 
            this.bAlternate.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bAlternate.Location = new System.Drawing.Point(130, 116);
            this.bAlternate.Size = new System.Drawing.Size(88, 24);
            this.bAlternate.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Select your merge request";
            // 
            // rbPush
            // 
            this.rbPush.AutoSize = true;
            this.rbPush.Location = new System.Drawing.Point(10, 32);
            this.rbPush.Name = "rbPush";
            this.rbPush.Size = new System.Drawing.Size(50, 17);
            this.rbPush.TabIndex = 11;
            this.rbPush.TabStop = true;
            this.rbPush.Text = "Push";
            this.rbPush.UseVisualStyleBackColor = true;
            this.rbPush.CheckedChanged += new System.EventHandler(this.rbCheckedChanged);
            // 
            // rbFetch
            // 
            this.rbFetch.AutoSize = true;
            this.rbFetch.Location = new System.Drawing.Point(10, 55);
            this.rbFetch.Name = "rbFetch";
            this.rbFetch.Size = new System.Drawing.Size(62, 17);
            this.rbFetch.TabIndex = 12;
            this.rbFetch.TabStop = true;
            this.rbFetch.Text = "Compare";
            this.rbFetch.UseVisualStyleBackColor = true;
            this.rbFetch.CheckedChanged += new System.EventHandler(this.rbCheckedChanged);
            // 
            // rbMerge
            // 
            this.rbMerge.AutoSize = true;
            this.rbMerge.Location = new System.Drawing.Point(10, 79);
            this.rbMerge.Name = "rbMerge";
            this.rbMerge.Size = new System.Drawing.Size(52, 17);
            this.rbMerge.TabIndex = 13;
            this.rbMerge.TabStop = true;
            this.rbMerge.Text = "Merge";
            this.rbMerge.UseVisualStyleBackColor = true;
            this.rbMerge.CheckedChanged += new System.EventHandler(this.rbCheckedChanged);
            // 
            // MergeRequestDlg
            // 
            this.AcceptButton = this.bAction;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.bAlternate;
            this.CheckPixelFormat = global::Elvora.Controls.Dialogs.PixelFormatOptions.UIElementStyle24bpp;
            this.ClientSize = new System.Drawing.Size(242, 150);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MergeRequestDlg";
            this.Text = "GIT";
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
