/*
 * Modal dialog that edits an export name, a target folder and a format index, all passed in and
 * out by reference.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elvora.Robur.Controls
{
    internal partial class ExportProjectDlg : Elvora.Controls.Dialogs.SimpleDlg
    {
        /// <summary>
        /// Private, so Execute is the only way to build this dialog.
        /// </summary>
        private ExportProjectDlg()
        {
            InitializeComponent();
        }

        public static bool Execute(ref string name, ref string path, ref int format)
        {
            using (var dlg = new ExportProjectDlg())
            {
                dlg.lEnterName.Text = Elvora.ApplicationPlatform.Library.String(Elvora.ApplicationEnvironment.TtkStrings.ExportProjectDlgEnterName);
                dlg.lSelectPath.Text = Elvora.ApplicationPlatform.Library.String(Elvora.ApplicationEnvironment.TtkStrings.ExportProjectDlgSelectPath);
                dlg.lSelectFormat.Text = Elvora.ApplicationPlatform.Library.String(Elvora.ApplicationEnvironment.TtkStrings.ExportProjectDlgSelectFormat);

                dlg.cbFormat.Items.Add("Elvora Robur Project");
                dlg.cbFormat.Items.Add("Google Earth");                
                dlg.tbName.Text = name;
                dlg.tbPath.Text = path;
                // format indexes the two entries added above, in that order, so it must be -1, 0
                // or 1; any other value makes the SelectedIndex setter throw
                // ArgumentOutOfRangeException.
                dlg.cbFormat.SelectedIndex = format;

                if(dlg.ShowDialog() == DialogResult.OK)
                {
                    name = dlg.tbName.Text;
                    path = dlg.tbPath.Text;
                    format = dlg.cbFormat.SelectedIndex;
                    return true;
                }
            }

            // Any result other than OK returns false and leaves all three referenced values as
            // they came in.
            return false;
        }

        /// <summary>
        /// tbPath is read-only, so this folder picker, which lets the user create new folders, is
        /// how the path gets set; cancelling it keeps the old path.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var dlg = new System.Windows.Forms.FolderBrowserDialog())
            {
                dlg.ShowNewFolderButton = true;
                if (dlg.ShowDialog() == DialogResult.OK) 
                {
                    tbPath.Text = dlg.SelectedPath;
                }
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

        /// <summary>
        /// Places the controls at fixed positions with a 9-point font and no automatic scaling, and
        /// wires btnBrowse's Click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.lEnterName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.lSelectPath = new System.Windows.Forms.Label();
            this.tbPath = new System.Windows.Forms.TextBox();
            this.lSelectFormat = new System.Windows.Forms.Label();
            this.cbFormat = new Elvora.Controls.ComboBox(this.components);
            this.btnBrowse = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lEnterName
            // 
            this.lEnterName.AutoSize = true;
            this.lEnterName.Location = new System.Drawing.Point(17, 8);
            this.lEnterName.Name = "lEnterName";
            this.lEnterName.Size = new System.Drawing.Size(275, 16);
            this.lEnterName.TabIndex = 0;
            this.lEnterName.Text = "Enter the name the new project will be saved as:";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(19, 32);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(411, 22);
            this.tbName.TabIndex = 1;
            // 
            // lSelectPath
            // 
            this.lSelectPath.AutoSize = true;
            this.lSelectPath.Location = new System.Drawing.Point(17, 75);
            this.lSelectPath.Name = "lSelectPath";
            this.lSelectPath.Size = new System.Drawing.Size(179, 16);
            this.lSelectPath.TabIndex = 2;
            this.lSelectPath.Text = "Select path for export project:";
            // 
            // tbPath
            // 
            this.tbPath.Location = new System.Drawing.Point(19, 94);
            this.tbPath.Name = "tbPath";
            this.tbPath.ReadOnly = true;
            this.tbPath.Size = new System.Drawing.Size(411, 22);
            this.tbPath.TabIndex = 4;
            // 
            // lSelectFormat
            // 
            this.lSelectFormat.AutoSize = true;
            this.lSelectFormat.Location = new System.Drawing.Point(17, 135);
            this.lSelectFormat.Name = "lSelectFormat";
            this.lSelectFormat.Size = new System.Drawing.Size(180, 16);
            this.lSelectFormat.TabIndex = 5;
            this.lSelectFormat.Text = "Select format for export project:";
            // 
            // cbFormat
            // 
            this.cbFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFormat.Location = new System.Drawing.Point(19, 159);
            this.cbFormat.MetricUnit = Elvora.ComponentModel.MetricUnit.None;
            this.cbFormat.Name = "cbFormat";
            this.cbFormat.Size = new System.Drawing.Size(411, 24);
            this.cbFormat.TabIndex = 6;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(356, 122);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(74, 24);
            this.btnBrowse.TabIndex = 7;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // ExportProjectDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(450, 204);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.cbFormat);
            this.Controls.Add(this.lSelectFormat);
            this.Controls.Add(this.tbPath);
            this.Controls.Add(this.lSelectPath);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.lEnterName);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GenericDialogResult = Elvora.ApplicationPlatform.GenericDialogResult.SaveAs;
            this.MaximizeBox = false;
            this.Name = "ExportProjectDlg";
            this.ShowHelpStatus = true;
            this.Text = "Export Project";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
