/*
 * Holds three folder paths for a project, persists them as attributes of a storage node, and
 * offers them to the settings tree as a single page. GetMonikers yields the project passed to
 * FromProject as its only moniker. CreatePanel ignores the moniker and builds a
 * ProjectEnvironmentSettingsFrame bound to this provider, so the page edits this object directly.
 * SaveToStg and LoadFromStg use the same three attribute names.
 */
using System.Collections;
using Elvora.Stg;
using Elvora.ApplicationPlatform.Core;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Robur.UserSettings;

namespace ProjectSettings
{
    internal class ProjectSettingsProvider : IStgSerializable, IUserSettingsProvider
    {
        private string m_DwgExportFolder;
        private string m_BimFolder;
        private string m_ShtExportFolder;
        /// <summary>
        /// The only moniker this provider yields. It is null when the object is built with the
        /// parameterless constructor, and the page is then still listed, with a null moniker.
        /// </summary>
        private object m_Project;

        public static ProjectSettingsProvider FromProject(ModelProject project)
        {
            ProjectSettingsProvider provider = new ProjectSettingsProvider();
            provider.m_Project = project;
            return provider;
        }

        public string GetDwgExportFolder()
        {
            return m_DwgExportFolder;
        }

        public void SetDwgExportFolder(string value)
        {
            m_DwgExportFolder = value;
        }

        public string GetBimFolder()
        {
            return m_BimFolder;
        }

        public void SetBimFolder(string value)
        {
            m_BimFolder = value;
        }

        public string GetShtExportFolder()
        {
            return m_ShtExportFolder;
        }

        public void SetShtExportFolder(string value)
        {
            m_ShtExportFolder = value;
        }

        #region IUserSettingsProvider Members

        public UserSettingsPanel CreatePanel(object moniker)
        {
            return new ProjectEnvironmentSettingsFrame(this);
        }

        /// <summary>
        /// An iterator, so m_Project is read when the sequence is enumerated, not when this method
        /// is called.
        /// </summary>
        public IEnumerable GetMonikers()
        {
            yield return m_Project;
        }

        public string GetPath(object moniker)
        {
            // Places the page at a top-level node named "Project", whatever the moniker.
            return "Project";
        }

        public int GetSortOrder(object moniker)
        {
            // Used as the first sort key, before the name, when the tree orders its pages.
            return 9;
        }

        #endregion

        #region Persistency

        public void LoadFromStg(StgNode node)
        {
            m_DwgExportFolder = node.GetAttributeString("DwgExportFolder");
            m_BimFolder = node.GetAttributeString("BimFolder");
            m_ShtExportFolder = node.GetAttributeString("ShtExportFolder");
        }

        public void SaveToStg(StgNode node)
        {
            node.SetAttributeString("DwgExportFolder", m_DwgExportFolder);
            node.SetAttributeString("BimFolder", m_BimFolder);
            node.SetAttributeString("ShtExportFolder", m_ShtExportFolder);
        }

        #endregion

        public ProjectSettingsProvider()
        {
        }
    }
}
