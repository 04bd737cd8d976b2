using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elvora.ApplicationPlatform;
using Elvora.ApplicationPlatform.Core;
using Elvora.ApplicationPlatform.Templates;
using Elvora.FoundationClasses;
using Elvora.Robur.Controls;

namespace Elvora.Robur
{
    /// <summary>The New project command.</summary>
    public static class CreateNewRoburProject
    {
        /// <summary>The kinds of projects the New project dialog offers.</summary>
        public static readonly List<ProjectTypeInfo> ProjectTypes = new List<ProjectTypeInfo>();

        /// <summary>
        /// Creates a Robur project through the New project dialog, keeps the signatures its files
        /// start from and opens it; null when cancelled.
        /// </summary>
        public static Project Execute()
        {
            Project project = CreateNewRoburProjectDlg.ExecuteCreateProject(TemplateAPI.GetProjectTypesInfo().First(type => type.DocumentClass == typeof(RoburProjectDocument)));
            if (project != null)
            {
                URI folder = URI.Parse(Path.GetDirectoryName(project.URI.LocalPath));
                MasterSignatures signatures = new MasterSignatures();
                StartPage.FetchSignatures(folder, folder, signatures.Files);
                signatures.Save(folder);
                if (!project.URI.IsLocal)
                    DBURI.Upload(project.URI.Combine(FileManager.ProjectDir));
                AppCommon.OpenProject(project.URI, false);
            }

            return project;
        }
    }
}
