using System.IO;
using Elvora.ApplicationPlatform.UserSettings;
using ProjectSettings;

namespace Elvora.ApplicationPlatform.Core
{
    /// <summary>The user's folders the program keeps its projects and templates in.</summary>
    public static class KnownFolderAPI
    {
        /// <summary>Environment variable naming the projects folder.</summary>
        public const string ProjectsVariable = "ROBUR_PROJECTS_FOLDER";

        /// <summary>The folder ProjectsVariable names, or else Robur/Projects under the user's documents.</summary>
        public static string FolderProjects
        {
            get
            {
                string folder = System.Environment.GetEnvironmentVariable(ProjectsVariable);
                return string.IsNullOrEmpty(folder) ? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "Robur", "Projects") : folder;
            }
        }

        public static string FolderDesktop
        {
            get { return System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory); }
        }

        /// <summary>The user templates folder of the common project settings, or else Templates beside the projects folder.</summary>
        public static string FolderTemplates
        {
            get
            {
                string folder = Settings.UserTemplatesPath;
                return string.IsNullOrEmpty(folder) ? Path.Combine(Path.GetDirectoryName(Path.GetFullPath(FolderProjects)), "Templates") : folder;
            }
        }

        internal static CommonProjectEnvironmentSettings Settings
        {
            get { return RootDataSave.Current.GetPart<CommonProjectEnvironmentSettings>("CommonProjectEnvironment"); }
        }
    }
}
