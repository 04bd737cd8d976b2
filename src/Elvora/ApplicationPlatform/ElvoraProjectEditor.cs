using System;
using System.IO;
using Elvora.ApplicationPlatform.Errors;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.FoundationClasses;

namespace Elvora.ApplicationPlatform
{
    /// <summary>Access to a project's file with the access asked for.</summary>
    public class ElvoraProjectEditor : IDisposable
    {
        protected ElvoraProjectEditor(URI uri, FileManager.AccessIntent intent)
        {
            URI = uri;
            Intent = intent;
        }

        public URI URI { get; private set; }

        public FileManager.AccessIntent Intent { get; private set; }

        /// <summary>An editor of the project file at the address, which must exist.</summary>
        public static object Open(URI uri, FileManager.AccessIntent intent)
        {
            if (!File.Exists(uri.LocalPath))
                throw new ApplicationPlatformException(Elvora.Robur.Properties.Resources.eProjectFileNotFound);
            return new ElvoraProjectEditor(uri, intent);
        }

        /// <summary>The project was reached: it heads the recent projects.</summary>
        public void OnAccessSuccess()
        {
            RecentProjects.Current.Add(URI);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>An editor that changes the project model of an open project.</summary>
    public class ElvoraProjectEditorUsingProjectModel : ElvoraProjectEditor
    {
        public ElvoraProjectEditorUsingProjectModel(Project project)
            : base(project.URI, FileManager.AccessIntent.ReadWrite)
        {
        }
    }
}
