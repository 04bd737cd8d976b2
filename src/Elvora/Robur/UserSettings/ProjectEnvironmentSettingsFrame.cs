/*
 * Shows a project's two export folders and its BIM folder from a ProjectSettingsProvider, and
 * writes the two export folders back on commit. The BIM folder box is read-only, so that value is
 * shown but never committed. Each browse button works on its own combo box.
 */
using System;
using Elvora.ApplicationPlatform.UserSettings;
using ProjectSettings;

namespace Elvora.Robur.UserSettings
{
    internal partial class ProjectEnvironmentSettingsFrame : UserSettingsPanel
    {
        private ProjectSettingsProvider m_Settings;

        public ProjectEnvironmentSettingsFrame(ProjectSettingsProvider settings)
            : base()
        {
            InitializeComponent();

            // Held by reference, so commits change this provider directly.
            m_Settings = settings;
        }

        #region Settings

        protected internal override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            this.cbDefaultDwgExportFolder.Text = m_Settings.GetDwgExportFolder();
            this.cbDefaultShtExportFolder.Text = m_Settings.GetShtExportFolder();
            this.tbDefaultBimFolderPath.Text = m_Settings.GetBimFolder();
        }

        protected internal override bool OnCommit(CommitEventArgs e)
        {
            base.OnCommit(e);

            // Whatever text the combo holds, typed or browsed, is stored as it is.
            m_Settings.SetDwgExportFolder(this.cbDefaultDwgExportFolder.Text);
            m_Settings.SetShtExportFolder(this.cbDefaultShtExportFolder.Text);

            return true;
        }
        #endregion

        private void btnDefaultDwgExportFolder_Click(object sender, EventArgs e)
        {
            BrowseFolder(this.cbDefaultDwgExportFolder, Properties.Resources.sDefaultDwgFoldersPath);
        }

        private void btnDefaultShtExportFolder_Click(object sender, EventArgs e)
        {
            BrowseFolder(this.cbDefaultShtExportFolder, Properties.Resources.sDefaultShtFoldersPath);
        }
    }
}
