using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Templates;
using Elvora.ApplicationPlatform.Core;
using Elvora.Robur;

namespace Elvora.ApplicationPlatform.Templates
{
    /// <summary>
    /// The kinds of projects and their templates. Templates lie in the templates folder, each in
    /// a folder of its own beside its preview.png and config.xml.
    /// </summary>
    public static class TemplateAPI
    {
        public static IEnumerable<ProjectTypeInfo> GetProjectTypesInfo()
        {
            yield return new ProjectTypeInfo(Elvora.Robur.Properties.Resources.sRoburProject, typeof(RoburProjectDocument));
        }

        /// <summary>The template folders that hold a template of the master (of any master for null).</summary>
        public static List<string> GetTemplatesInfo(ProjectTypeInfo type, string master)
        {
            string root = KnownFolderAPI.FolderTemplates;
            if (!Directory.Exists(root))
                return new List<string>();
            return new[] { root }.Concat(Directory.GetDirectories(root)).Where(folder => GetTemplates(folder, master).Any()).ToList();
        }

        public static IEnumerable<Template> GetTemplates(string folder, string master)
        {
            return Directory.GetFiles(folder, "*" + TemplateUtilities.TemplateExtension).Select(TemplateUtilities.FindTemplate)
                .Where(template => template != null && (master == null || template.MasterModelURI == master));
        }
    }
}
