/*
 * Provides a settings page that edits a CommonProjectEnvironmentSettings object: a user templates
 * path, a default settings path and a list of named network drives. Settings must be assigned
 * before OnInit, which copies the object's values into the text boxes and list. After that only
 * the controls change, until OnCommit writes them back and replaces the drive list in full. Adding
 * a drive asks for a URL and a title and turns away ones already listed regardless of case;
 * removing a drive asks for confirmation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Elvora.ApplicationPlatform.Core.FileManager;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Robur.UltimateTools;
using ProjectSettings;

namespace Elvora.Robur.UserSettings
{
    internal class CommonProjectEnvironmentSettingsFrame : UserSettingsPanel
    {
        /// <summary>
        /// Необходимая для работы конструктора переменная.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnUserTemplatesPath;
        private System.Windows.Forms.TextBox tbUserTemplatesPath;
        private System.Windows.Forms.Label lUserTemplatesPath;
        private System.Windows.Forms.Button btnDefaultSettingsPath;
        private System.Windows.Forms.TextBox tbDefaultSettingsPath;
        private System.Windows.Forms.Label lDefaultSettingsPath;
        /// <summary>
        /// Each row holds the title in column 0 (item.Text) and the URL in SubItems[1]; OnInit,
        /// OnCommit, UrlExists and NameExists all depend on that column order.
        /// </summary>
        private System.Windows.Forms.ListView lvDrives;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chUrl;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Label label1;
        private CommonProjectEnvironmentSettings m_Settings;

        public CommonProjectEnvironmentSettingsFrame()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be set before OnInit.
        /// </summary>
        public CommonProjectEnvironmentSettings Settings
        {
            get { return m_Settings; }
            set { m_Settings = value; }
        }

        private static bool IsTfs(string uri)
        {
            return uri.ToUpperInvariant().StartsWith("TFS://");
        }

        #region Event handlers

        protected internal override void OnInit(System.EventArgs e)
        {
            // Throws NullReferenceException if Settings was not assigned before this call.
            tbUserTemplatesPath.Text = m_Settings.UserTemplatesPath;
            tbDefaultSettingsPath.Text = m_Settings.DefaultSettingsPath;
            // Cleared first so that a repeated OnInit does not duplicate rows.
            lvDrives.Items.Clear();
            foreach (KeyValuePair<string, string> drive in m_Settings.Drives)
            {
                lvDrives.Items.Add(new ListViewItem(new string[] { drive.Key, drive.Value }));
            }
            // Called directly so that Remove starts disabled for the freshly filled list, which
            // has no selection.
            lvDrives_SelectedIndexChanged(lvDrives, EventArgs.Empty);
        }

        protected internal override bool OnCommit(CommitEventArgs e)
        {
            m_Settings.UserTemplatesPath = tbUserTemplatesPath.Text;
            m_Settings.DefaultSettingsPath = tbDefaultSettingsPath.Text;
            // Rebuilt in the list view's row order, so additions and removals made on the page
            // replace the stored list; uniqueness is not rechecked here.
            m_Settings.Drives.Clear();
            foreach (ListViewItem item in lvDrives.Items)
            {
                m_Settings.Drives.Add(new KeyValuePair<string, string>(item.Text, item.SubItems[1].Text));
            }
            // Always accepts the commit; the two paths are stored as typed.
            return true;
        }

        private static void CopyFile(string src, string dst)
        {
        }

        private static void CopyFolder(string src, string dst)
        {
        }

        private void btnUserTemplatesPath_Click(object sender, EventArgs e)
        {
            BrowseFolder(tbUserTemplatesPath, Properties.Resources.sUserTemplatesPath);
        }

        private void btnDefaultSettingsPath_Click(object sender, EventArgs e)
        {
            BrowseFolder(tbDefaultSettingsPath, Properties.Resources.sSelectDefaultSettingsPath);
        }

        private bool UrlExists(string name)
        {
            foreach (ListViewItem item in lvDrives.Items)
            {
                if (string.Equals(item.SubItems[1].Text, name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        private bool NameExists(string name)
        {
            foreach (ListViewItem item in lvDrives.Items)
            {
                if (string.Equals(item.Text, name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        private static long CalculateRemoteResourceSize(IResource resource)
        {
            return 0;
        }

        /// <summary>
        /// Asks for the drive's URL, refused when a drive has it already, then for its title,
        /// asked again while another drive has that title.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            string url = string.Empty;
            // The dialog edits url in place; a false result ends the add with nothing changed.
            if (!InputNameDialog.Execute(Properties.Resources.sNetworkDrive, "URL", ref url))
            {
                return;
            }
            // A duplicate URL ends the add after the warning rather than asking again; an empty
            // URL passes unless an empty one is already listed.
            if (UrlExists(url))
            {
                UiExtension.ShowMsgBox(string.Format(Properties.Resources.sDriveAlreadyExists, url), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string name = System.IO.Path.GetFileName(url.TrimEnd('/', '\\'));
            // Asks again while the title matches an existing one, ignoring case; the rejected
            // entry is offered again, and a false result ends the add.
            do
            {
                if (!InputNameDialog.Execute(Properties.Resources.sDriveTitle, Properties.Resources.sPleaseInputDriveTitle, ref name))
                {
                    return;
                }
            }
            while (NameExists(name));
            // Selecting the new row raises SelectedIndexChanged, which enables Remove.
            lvDrives.Items.Add(new ListViewItem(new string[] { name, url })).Selected = true;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Index 0 relies on Remove being enabled only while a row is selected; with
            // MultiSelect off, that row is the only one.
            ListViewItem item = lvDrives.SelectedItems[0];
            if (UiExtension.ShowMsgBox(string.Format(Properties.Resources.sRealyRemoveDrive, item.Text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                item.Remove();
            }
        }

        private void lvDrives_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnRemove.Enabled = lvDrives.SelectedItems.Count > 0;
        }

        #endregion

        #region Дизайнер форм

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnUserTemplatesPath = new System.Windows.Forms.Button();
            this.tbUserTemplatesPath = new System.Windows.Forms.TextBox();
            this.lUserTemplatesPath = new System.Windows.Forms.Label();
            this.btnDefaultSettingsPath = new System.Windows.Forms.Button();
            this.tbDefaultSettingsPath = new System.Windows.Forms.TextBox();
            this.lDefaultSettingsPath = new System.Windows.Forms.Label();
            this.lvDrives = new System.Windows.Forms.ListView();
            this.chName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chUrl = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lUserTemplatesPath
            // 
            this.lUserTemplatesPath.AutoSize = true;
            this.lUserTemplatesPath.Location = new System.Drawing.Point(3, 8);
            this.lUserTemplatesPath.Name = "lUserTemplatesPath";
            this.lUserTemplatesPath.TabIndex = 0;
            this.lUserTemplatesPath.Text = Properties.Resources.sUserTemplatesPath;
            // 
            // tbUserTemplatesPath
            // 
            this.tbUserTemplatesPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbUserTemplatesPath.Location = new System.Drawing.Point(6, 25);
            this.tbUserTemplatesPath.Name = "tbUserTemplatesPath";
            this.tbUserTemplatesPath.Size = new System.Drawing.Size(400, 20);
            this.tbUserTemplatesPath.TabIndex = 1;
            // 
            // btnUserTemplatesPath
            // 
            this.btnUserTemplatesPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnUserTemplatesPath.Location = new System.Drawing.Point(412, 23);
            this.btnUserTemplatesPath.Name = "btnUserTemplatesPath";
            this.btnUserTemplatesPath.Size = new System.Drawing.Size(26, 23);
            this.btnUserTemplatesPath.TabIndex = 2;
            this.btnUserTemplatesPath.Text = "...";
            this.btnUserTemplatesPath.Click += new System.EventHandler(this.btnUserTemplatesPath_Click);
            // 
            // lDefaultSettingsPath
            // 
            this.lDefaultSettingsPath.AutoSize = true;
            this.lDefaultSettingsPath.Location = new System.Drawing.Point(3, 55);
            this.lDefaultSettingsPath.Name = "lDefaultSettingsPath";
            this.lDefaultSettingsPath.TabIndex = 3;
            this.lDefaultSettingsPath.Text = Properties.Resources.sSelectDefaultSettingsPath;
            // 
            // tbDefaultSettingsPath
            // 
            this.tbDefaultSettingsPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbDefaultSettingsPath.Location = new System.Drawing.Point(6, 72);
            this.tbDefaultSettingsPath.Name = "tbDefaultSettingsPath";
            this.tbDefaultSettingsPath.Size = new System.Drawing.Size(400, 20);
            this.tbDefaultSettingsPath.TabIndex = 4;
            // 
            // btnDefaultSettingsPath
            // 
            this.btnDefaultSettingsPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnDefaultSettingsPath.Location = new System.Drawing.Point(412, 70);
            this.btnDefaultSettingsPath.Name = "btnDefaultSettingsPath";
            this.btnDefaultSettingsPath.Size = new System.Drawing.Size(26, 23);
            this.btnDefaultSettingsPath.TabIndex = 5;
            this.btnDefaultSettingsPath.Text = "...";
            this.btnDefaultSettingsPath.Click += new System.EventHandler(this.btnDefaultSettingsPath_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 102);
            this.label1.Name = "label1";
            this.label1.TabIndex = 6;
            this.label1.Text = Properties.Resources.sNetworkDrive;
            // 
            // lvDrives
            // 
            this.lvDrives.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lvDrives.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chName, this.chUrl });
            this.lvDrives.FullRowSelect = true;
            this.lvDrives.HideSelection = false;
            this.lvDrives.Location = new System.Drawing.Point(6, 119);
            this.lvDrives.MultiSelect = false;
            this.lvDrives.Name = "lvDrives";
            this.lvDrives.Size = new System.Drawing.Size(400, 260);
            this.lvDrives.TabIndex = 7;
            this.lvDrives.View = System.Windows.Forms.View.Details;
            this.lvDrives.SelectedIndexChanged += new System.EventHandler(this.lvDrives_SelectedIndexChanged);
            // 
            // chName
            // 
            this.chName.Text = Properties.Resources.sDriveTitle;
            this.chName.Width = 120;
            // 
            // chUrl
            // 
            this.chUrl.Text = "URL";
            this.chUrl.Width = 270;
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAdd.Image = Properties.Resources.btnAdd_Image;
            this.btnAdd.Location = new System.Drawing.Point(412, 119);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(26, 26);
            this.btnAdd.TabIndex = 8;
            this.btnAdd.Text = "+";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnRemove.Image = Properties.Resources.btnRemove_Image;
            this.btnRemove.Location = new System.Drawing.Point(412, 151);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(26, 26);
            this.btnRemove.TabIndex = 9;
            this.btnRemove.Text = "-";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // CommonProjectEnvironmentSettingsFrame
            // 
            this.Controls.Add(this.lUserTemplatesPath);
            this.Controls.Add(this.tbUserTemplatesPath);
            this.Controls.Add(this.btnUserTemplatesPath);
            this.Controls.Add(this.lDefaultSettingsPath);
            this.Controls.Add(this.tbDefaultSettingsPath);
            this.Controls.Add(this.btnDefaultSettingsPath);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lvDrives);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Name = "CommonProjectEnvironmentSettingsFrame";
            this.Size = new System.Drawing.Size(444, 390);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #endregion
    }
}
