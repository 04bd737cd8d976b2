using System.Linq;
using System.Windows.Forms;
using CommonWindows;
using Elvora.ApplicationPlatform.Core;
using Elvora.Robur;
using Elvora.Robur.Controls;
using Elvora.Robur.Properties;
using Elvora.Robur.UI;
using ProjectDialogs;
using ToolWindows;
using Env = Elvora.Robur.Environment.Environment;

namespace Shell
{
    /// <summary>
    /// The Project explorer, docked at the left; View > Models...; File > Project Properties...,
    /// Export Project... and Open Model..., for the open project.
    /// </summary>
    internal class ProjectPanels
    {
        private ProjectExplorer explorer;

        public ProjectPanels(MainFormHost form)
        {
            form.Windows.Add("ProjectExplorer", new ToolWindowInfo { Title = Resources.sProjectExplorer, Create = () => Explorer }, ToolWindowDocking.Left);
            ToolStripItem models = form.ViewMenu.DropDownItems.Add(Resources.sModels + "...", null, delegate { ShowModels(); });
            form.ViewMenu.DropDownOpening += delegate { models.Enabled = AppCommon.CurrentProject != null; };
            ToolStripItem[] items =
            {
                new ToolStripMenuItem("Project Properties...", null, delegate { ProjectProperties.Execute(AppCommon.CurrentProject.Project.URI); }),
                new ToolStripMenuItem("Export Project...", null, delegate { AppCommon.ExportProject(); }),
                new ToolStripMenuItem("Open Model...", null, delegate { OpenModel(); })
            };
            // After the project commands of the File menu, enabled while a project is open.
            for (int i = 0; i < items.Length; i++)
                form.FileMenu.DropDownItems.Insert(4 + i, items[i]);
            form.FileMenu.DropDownOpening += delegate
            {
                foreach (ToolStripItem item in items)
                    item.Enabled = AppCommon.CurrentProject != null;
            };
        }

        public ProjectExplorer Explorer
        {
            get { return explorer ?? (explorer = new ProjectExplorer()); }
        }

        /// <summary>The models the models view leaves checked show in the explorer.</summary>
        private void ShowModels()
        {
            RoburProject project = AppCommon.CurrentProject;
            IProjectModel[] shown = null;
            if (ModelsViewDlg.Execute(project.IsHidden, project.Models.ToArray(), ref shown) && explorer != null)
                explorer.RefreshTree();
        }

        private static void OpenModel()
        {
            IProjectModel model = ProjectListDlg.Execute(AppCommon.CurrentProject);
            if (model != null)
                Env.App.Project.OpenDocument(model.URI, false, true);
        }
    }
}
