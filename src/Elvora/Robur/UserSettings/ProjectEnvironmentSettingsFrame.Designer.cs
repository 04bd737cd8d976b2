namespace Elvora.Robur.UserSettings
{
    partial class ProjectEnvironmentSettingsFrame
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.lbDefaultDwgExportFolderPath = new System.Windows.Forms.Label();
            this.tbDefaultBimFolderPath = new System.Windows.Forms.TextBox();
            this.lbDefaultBimFolderPath = new System.Windows.Forms.Label();
            this.lbDefaultShtExportFolderPath = new System.Windows.Forms.Label();
            this.cbDefaultDwgExportFolder = new System.Windows.Forms.ComboBox();
            this.cbDefaultShtExportFolder = new System.Windows.Forms.ComboBox();
            this.btnDefaultDwgExportFolder = new System.Windows.Forms.Button();
            this.btnDefaultShtExportFolder = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbDefaultDwgExportFolderPath
            // 
            this.lbDefaultDwgExportFolderPath.AutoSize = true;
            this.lbDefaultDwgExportFolderPath.Location = new System.Drawing.Point(17, 23);
            this.lbDefaultDwgExportFolderPath.Name = "lbDefaultDwgExportFolderPath";
            this.lbDefaultDwgExportFolderPath.Size = new System.Drawing.Size(136, 13);
            this.lbDefaultDwgExportFolderPath.TabIndex = 0;
            this.lbDefaultDwgExportFolderPath.Text = "btnDefaultDwgExportFolder";
            // 
            // tbDefaultBimFolderPath
            // 
            this.tbDefaultBimFolderPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDefaultBimFolderPath.Location = new System.Drawing.Point(254, 73);
            this.tbDefaultBimFolderPath.Name = "tbDefaultBimFolderPath";
            this.tbDefaultBimFolderPath.ReadOnly = true;
            this.tbDefaultBimFolderPath.Size = new System.Drawing.Size(231, 20);
            this.tbDefaultBimFolderPath.TabIndex = 6;
            // 
            // lbDefaultBimFolderPath
            // 
            this.lbDefaultBimFolderPath.AutoSize = true;
            this.lbDefaultBimFolderPath.Location = new System.Drawing.Point(17, 76);
            this.lbDefaultBimFolderPath.Name = "lbDefaultBimFolderPath";
            this.lbDefaultBimFolderPath.Size = new System.Drawing.Size(111, 13);
            this.lbDefaultBimFolderPath.TabIndex = 5;
            this.lbDefaultBimFolderPath.Text = "btnDefaultBimExportFolder";
            // 
            // lbDefaultShtExportFolderPath
            // 
            this.lbDefaultShtExportFolderPath.AutoSize = true;
            this.lbDefaultShtExportFolderPath.Location = new System.Drawing.Point(17, 50);
            this.lbDefaultShtExportFolderPath.Name = "lbDefaultShtExportFolderPath";
            this.lbDefaultShtExportFolderPath.Size = new System.Drawing.Size(133, 13);
            this.lbDefaultShtExportFolderPath.TabIndex = 2;
            this.lbDefaultShtExportFolderPath.Text = "btnDefaultShtExportFolder";
            // 
            // cbDefaultDwgExportFolder
            // 
            this.cbDefaultDwgExportFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDefaultDwgExportFolder.FormattingEnabled = true;
            this.cbDefaultDwgExportFolder.Location = new System.Drawing.Point(254, 19);
            this.cbDefaultDwgExportFolder.Name = "cbDefaultDwgExportFolder";
            this.cbDefaultDwgExportFolder.Size = new System.Drawing.Size(231, 21);
            this.cbDefaultDwgExportFolder.TabIndex = 1;
            // 
            // cbDefaultShtExportFolder
            // 
            this.cbDefaultShtExportFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDefaultShtExportFolder.FormattingEnabled = true;
            this.cbDefaultShtExportFolder.Location = new System.Drawing.Point(254, 46);
            this.cbDefaultShtExportFolder.Name = "cbDefaultShtExportFolder";
            this.cbDefaultShtExportFolder.Size = new System.Drawing.Size(231, 21);
            this.cbDefaultShtExportFolder.TabIndex = 3;
            // 
            // btnDefaultDwgExportFolder
            // 
            this.btnDefaultDwgExportFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDefaultDwgExportFolder.Location = new System.Drawing.Point(491, 18);
            this.btnDefaultDwgExportFolder.Name = "btnDefaultDwgExportFolder";
            this.btnDefaultDwgExportFolder.Size = new System.Drawing.Size(26, 23);
            this.btnDefaultDwgExportFolder.TabIndex = 7;
            this.btnDefaultDwgExportFolder.Text = "...";
            this.btnDefaultDwgExportFolder.Click += new System.EventHandler(this.btnDefaultDwgExportFolder_Click);
            // 
            // btnDefaultShtExportFolder
            // 
            this.btnDefaultShtExportFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDefaultShtExportFolder.Location = new System.Drawing.Point(491, 45);
            this.btnDefaultShtExportFolder.Name = "btnDefaultShtExportFolder";
            this.btnDefaultShtExportFolder.Size = new System.Drawing.Size(26, 23);
            this.btnDefaultShtExportFolder.TabIndex = 8;
            this.btnDefaultShtExportFolder.Text = "...";
            this.btnDefaultShtExportFolder.Click += new System.EventHandler(this.btnDefaultShtExportFolder_Click);
            // 
            // ProjectEnvironmentSettingsFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnDefaultShtExportFolder);
            this.Controls.Add(this.btnDefaultDwgExportFolder);
            this.Controls.Add(this.cbDefaultShtExportFolder);
            this.Controls.Add(this.cbDefaultDwgExportFolder);
            this.Controls.Add(this.lbDefaultShtExportFolderPath);
            this.Controls.Add(this.tbDefaultBimFolderPath);
            this.Controls.Add(this.lbDefaultBimFolderPath);
            this.Controls.Add(this.lbDefaultDwgExportFolderPath);
            this.Name = "ProjectEnvironmentSettingsFrame";
            this.Size = new System.Drawing.Size(530, 110);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbDefaultDwgExportFolderPath;
        private System.Windows.Forms.TextBox tbDefaultBimFolderPath;
        private System.Windows.Forms.Label lbDefaultBimFolderPath;
        private System.Windows.Forms.Label lbDefaultShtExportFolderPath;
        private System.Windows.Forms.ComboBox cbDefaultDwgExportFolder;
        private System.Windows.Forms.ComboBox cbDefaultShtExportFolder;
        private System.Windows.Forms.Button btnDefaultDwgExportFolder;
        private System.Windows.Forms.Button btnDefaultShtExportFolder;
    }
}
