using System;
using System.ComponentModel;
using System.Windows.Forms;
using Elvora.ApplicationPlatform.Core.FileManager;
using Elvora.ApplicationPlatform.UserSettings;

namespace Elvora.Robur.UserSettings
{
    /// <summary>
    /// Second settings page, for the user template path, the default settings path and a list of
    /// project drives. lvDrives shows each drive with a name column and a URL column.
    /// </summary>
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
        private System.Windows.Forms.ListView lvDrives;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chUrl;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Label label1;

        public CommonProjectEnvironmentSettingsFrame()
        {
            InitializeComponent();
        }

        private static bool IsTfs(string uri)
        {
            return uri.ToUpperInvariant().StartsWith("TFS://");
        }

        #region Event handlers

        protected internal override void OnInit(System.EventArgs e)
        {
        }

        protected internal override bool OnCommit(CommitEventArgs e)
        {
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
        }

        private void btnDefaultSettingsPath_Click(object sender, EventArgs e)
        {
        }

        private bool UrlExists(string name)
        {
            return true;
        }

        private bool NameExists(string name)
        {
            return true;
        }

        private static long CalculateRemoteResourceSize(IResource cres)
        {
            return 0;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
        }

        private void lvDrives_SelectedIndexChanged(object sender, EventArgs e)
        {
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

        }
        #endregion

        #endregion
    }
}
