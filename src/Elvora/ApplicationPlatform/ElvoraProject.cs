using System;
using System.Collections.Generic;
using System.IO;
using App.Templates;
using Elvora.ApplicationPlatform.Templates;
using Elvora.FoundationClasses;
using Elvora.Robur;
using ICSharpCode.SharpZipLib.Zip;

namespace Elvora.ApplicationPlatform
{
    /// <summary>Makes new projects from templates.</summary>
    public class ElvoraProject : IDisposable
    {
        /// <summary>
        /// Unpacks the template into the folder of the project file, writes the project file in
        /// place of the template's and fills the template parameters in its text files.
        /// </summary>
        public Project CreateProject(ProjectTypeInfo type, Template template, URI uri)
        {
            string folder = Path.GetDirectoryName(uri.LocalPath);
            new FastZip().ExtractZip(template.URI.LocalPath, folder, null);
            foreach (string file in Directory.GetFiles(folder, "*." + RoburProject.ProjectExtension))
                File.Delete(file);
            new RoburProjectModel { Name = uri.FileName }.Save(uri);
            TemplateUtilities.ApplyParameters(new Dictionary<string, string> { { "name", uri.Name }, { "folder", folder } });
            return new Project(uri);
        }

        public void Dispose()
        {
        }
    }
}
