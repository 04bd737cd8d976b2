using System.IO;
using System.Windows.Forms;
using App.Project;
using App.Templates;
using Elvora.ApplicationPlatform.Core;
using Elvora.ApplicationPlatform.Core.FileManager;
using Elvora.ApplicationPlatform;
using Elvora.ApplicationPlatform.Errors;
using Elvora.FoundationClasses;
using Elvora.Robur.Controls;
using Elvora.Robur.UltimateTools;
using Env = Elvora.Robur.Environment.Environment;

namespace Elvora.Robur
{
    /// <summary>The open project and the project commands of the application.</summary>
    public static partial class AppCommon
    {
        /// <summary>Whether Save As may give the project another name.</summary>
        public static readonly bool ChangeNameAndLocationIsAllowed = true;

        /// <summary>The open project; null until one is opened.</summary>
        public static RoburProject CurrentProject { get; private set; }

        /// <summary>Asks for a project file and opens it.</summary>
        public static void OpenProject()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = string.Format("{0} (*.{1})|*.{1}", Properties.Resources.sRoburProject, RoburProject.ProjectExtension) })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    OpenProject(URI.Parse(dialog.FileName), false);
            }
        }

        /// <summary>
        /// Closes the open project and opens the one of the project file: each of its models in a
        /// document tab, read-only if asked. It heads the recent projects then. A project of the
        /// web store is downloaded into its copy in the cache first, and locked there unless read
        /// only, after the open project let go of its own lock.
        /// </summary>
        public static bool OpenProject(URI rbprojx, bool readOnly)
        {
            try
            {
                if (!rbprojx.IsLocal && !CloseProject())
                    return false;
                IResource2 store = rbprojx.IsLocal ? null : DBURI.Fetch(rbprojx, readOnly);
                using (ElvoraProjectEditor editor = (ElvoraProjectEditor)ElvoraProjectEditor.Open(rbprojx, FileManager.ReadOnly))
                {
                    if (!CloseProject())
                        return false;
                    RoburProject project = new RoburProject(new Project(rbprojx)) { Store = store };
                    ProjectHost host = new ProjectHost(project.Project);
                    Env.App.Project = host;
                    CurrentProject = project;
                    foreach (string model in Directory.GetFiles(project.URI.LocalPath, "*" + RoburProject.ModelExtension))
                    {
                        if (readOnly)
                            host.OpenDocumentReadOnly(URI.Parse(model), false, true);
                        else
                            host.OpenDocument(URI.Parse(model), false, true);
                    }

                    editor.OnAccessSuccess();
                }
            }
            catch (ApplicationPlatformException e)
            {
                UiExtension.ShowMsgBox(string.Format(Properties.Resources.eErrorLoadProject, e.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            Env.App.OnActiveDocumentChanged();
            return true;
        }

        /// <summary>
        /// Closes the open project's windows; false when one refuses. A project of the web store
        /// opened for writing sends its changed files there first, before the Start page that the
        /// closing brings back reads the store's copies into the cache, and lets go of its lock
        /// once the windows are closed; a failure of that is told, and the changes stay in the cache.
        /// </summary>
        public static bool CloseProject()
        {
            IResource2 store = CurrentProject == null ? null : CurrentProject.Store;
            try
            {
                if (store != null)
                    store.Upload(CurrentProject.URI.LocalPath);
            }
            catch (ApplicationPlatformException e)
            {
                UiExtension.ShowMsgBox(e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                CurrentProject.Store = store = null;
            }

            if (!Env.App.Project.Close())
                return false;
            if (store != null)
            {
                CurrentProject.Store = null;
                try
                {
                    store.UnlockWrite();
                }
                catch (ApplicationPlatformException e)
                {
                    UiExtension.ShowMsgBox(e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return true;
        }

        /// <summary>Packs the open project as a template and tells where it went.</summary>
        public static void ExportTemplate()
        {
            TemplateUtilities.ExportTemplate(CurrentProject.Project);
            UiExtension.ShowMsgBox(string.Format("The template is written to {0}.", Path.Combine(KnownFolderAPI.FolderTemplates, CurrentProject.Project.Name)), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Asks for the open project's new name, comments and place, writes the project there
        /// and opens it.
        /// </summary>
        public static void SaveProjectAs()
        {
            URI file = CurrentProject.Project.URI;
            RoburProjectModel model = RoburProjectModel.Load(file);
            string name, comments, folder;
            if (!CreateNewRoburProjectDlg.ExecuteSaveAs(model, out name, out comments, out folder))
                return;
            URI target = URI.Parse(folder).Combine(name + "." + RoburProject.ProjectExtension);
            if (target.LocalPath != file.LocalPath)
            {
                if (Directory.Exists(folder))
                {
                    UiExtension.ShowMsgBox(string.Format(Properties.Resources.sErrorProjectExists, name), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                StartPage.CopyResourceFolder(CurrentProject.URI, URI.Parse(folder));
                StartPage.CopySemantic(file, target);
            }

            model = RoburProjectModel.Load(target);
            model.Comments = comments;
            model.Save(target);
            if (!target.IsLocal)
                DBURI.Upload(URI.Parse(folder));
            OpenProject(target, false);
        }
    }
}
